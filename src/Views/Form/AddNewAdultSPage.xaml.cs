/*
 * Code-behind for a WPF page that collects one adult administration form. The form holds a title,
 * an assessment date, demographic and employment details, and raw, skipped and guessed item counts
 * for ten domains. It also holds confidence and comparison choices and an optional summary
 * statement with its own date and an FSIQ value. Control events keep the Save button's enabled
 * state and the red validation borders in step with the inputs, mostly by calling
 * RequiredFieldsFilled, while per-field handlers drop rejected keystrokes and empty counts that
 * fail the range check. Saving runs RequiredFieldsFilled, then IsSaveFormValid, then
 * CreateModelFromView, inserts the model through AdministrationFormService and raises
 * AdministrationFormCreatedEvent. State is shared with the rest of the program through
 * Application.Current.Properties, and every age calculation rewrites the ageYear and ageMonth
 * fields.
 */
using Dravitec.Helpers;
using Dravitec.Models;
using Dravitec.Services;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace Dravitec.Views.Form
{
    /// <summary>
    /// Interaction logic for AddNewAdultSPage.xaml
    /// </summary>
    public partial class AddNewAdultSPage : Page
    {
        /// <summary>
        /// Raised through OnAdministrationFormCreatedEvent only after the insert has completed and
        /// only when the save came with non-null event arguments. Subscribers receive this page as
        /// sender and EventArgs.Empty.
        /// </summary>
        public event EventHandler AdministrationFormCreatedEvent;
        /// <summary>
        /// Upper bounds passed, with a lower bound of 0, to DataValidationHelper.IsRangeValid by
        /// each domain's raw-score, skipped-items and guessed-items TextChanged handlers. COMM_MAX
        /// serves the three Communication boxes, and each following constant serves the boxes whose
        /// handlers use it. Changing one constant moves the limit for all three boxes of that
        /// domain at once.
        /// </summary>
        private const int COMM_MAX = 75;
        private const int COMMUSE_MAX = 72;
        private const int FA_MAX = 72;
        private const int HLSL_MAX = 72;
        private const int HEALTH_MAX = 60;
        private const int LEISURE_MAX = 66;
        private const int SELFCARE_MAX = 78;
        private const int SELFDIR_MAX = 75;
        private const int SOCIAL_MAX = 75;
        private const int WKMO_MAX = 72;
        /// <summary>
        /// Inclusive age window, in whole years, that IsSaveFormValid accepts for the assessment
        /// date. Only ageYear is compared, so 89 years 11 months passes while 15 years 11 months
        /// fails on its ageYear of 15.
        /// </summary>
        private const int MIN_AGE = 16;
        private const int MAX_AGE = 89;
        /// <summary>
        /// Labels handed to IsRangeValid by the Functional Academics, Work and Home Living
        /// raw-score handlers. The other raw-score handlers pass their labels inline, and every
        /// skipped and guessed handler passes "none" instead.
        /// </summary>
        private const string ACADEMICS_LBL = "Functional Academics";
        private const string WKMO_LBL = "Work";
        private const string HLSL_LBL = "Home Living";

        /// <summary>
        /// Age at a chosen date, written through out parameters by AgeCalculationHelper.RefreshAge
        /// inside RefreshAge, RequiredFieldsFilled and IsSaveFormValid. Whichever of those ran last
        /// decides the value. After IsSaveFormValid has checked a summary date, these fields hold
        /// that date's result rather than the assessment date's.
        /// </summary>
        private int ageYear;
        private int ageMonth;

        #region Helpers

        /// <summary>
        /// Registers three keyboard gestures as command bindings on the page itself, so they fire
        /// while focus is anywhere inside it. Each gesture gets its own fresh RoutedCommand. The
        /// target handlers take RoutedEventArgs, which the Executed delegate accepts because
        /// ExecutedRoutedEventArgs derives from it.
        /// </summary>
        private void SetHotKeys()
        {
            try
            {
                RoutedCommand nRoutedCmd = new RoutedCommand();

                // Define F1 key for Help keyboard shortcut
                nRoutedCmd.InputGestures.Add(new KeyGesture(Key.F1));
                // F1 and Alt+H both end in the same AppHelp_Click handler.
                this.CommandBindings.Add(new CommandBinding(nRoutedCmd, AppHelp_Click));

                // Define alt + H key for Help keyboard shortcut
                nRoutedCmd = new RoutedCommand();
                nRoutedCmd.InputGestures.Add(new KeyGesture(Key.H, ModifierKeys.Alt));
                this.CommandBindings.Add(new CommandBinding(nRoutedCmd, AppHelp_Click));

                // Define Alt + S for Save keyboard shortcut
                nRoutedCmd = new RoutedCommand();
                nRoutedCmd.InputGestures.Add(new KeyGesture(Key.S, ModifierKeys.Alt));
                // On this path the save runs with the page as sender rather than SaveButton, so
                // isSaveClick is false in SaveFormButton_Click and validation messages appear only
                // when FormCloseClick is set. The event arguments are not null, so a successful
                // hotkey save still raises AdministrationFormCreatedEvent.
                this.CommandBindings.Add(new CommandBinding(nRoutedCmd, SaveFormButton_Click));
            }
            catch (Exception ex)
            {
                // Any failure while registering the gestures is handed to
                // ExceptionHelper.LogAndThrowException.
                ExceptionHelper.LogAndThrowException(ex);
            }
        }

        #endregion

        #region Adult Straight Scoring Constructor
        /// <summary>
        /// Builds the page and seeds both date pickers with today's date. Each day list depends on
        /// its month's SelectedIndex, so it is set up only after the month text has been assigned.
        /// The summary picker copies the main picker's text, so both start on the same date.
        /// RefreshAge runs last, once every control the age logic touches exists.
        /// </summary>
        public AddNewAdultSPage()
        {
            try
            {
                InitializeComponent();

                // Stores this page's help index in the application-wide properties dictionary,
                // where code outside this page can read it.
                Application.Current.Properties["HelpIndex"] = ConstantsHelper.GetHelpEnumValue(ConstantsHelper.HelpIndex.AddEditFormAdultS);
                SetHotKeys();

                // startWithAppYear is false; which years the list then holds is decided inside
                // DateControlHelper.
                DateControlHelper.SetupYearDateControlItems(ref AssessmentDateYear, startWithAppYear: false);
                DateTime assmtDate = DateTime.Today;
                AssessmentDateYear.Text = assmtDate.Year.ToString();
                DateControlHelper.SetupMonthDateControlItems(ref AssessmentDateMonth);
                AssessmentDateMonth.Text = assmtDate.ToString("MMMM");
                DateControlHelper.SetupDayDateControlItems(ref AssessmentDateDays, AssessmentDateMonth.SelectedIndex);
                AssessmentDateDays.Text = assmtDate.Day.ToString();
                // Days and year start enabled; EnableAssessmentDateFields later recomputes both
                // from the month and day indexes.
                AssessmentDateDays.IsEnabled = AssessmentDateYear.IsEnabled = true;

                DateControlHelper.SetupYearDateControlItems(ref SummaryAssessmentDateYear, startWithAppYear: false);
                SummaryAssessmentDateYear.Text = AssessmentDateYear.Text;
                DateControlHelper.SetupMonthDateControlItems(ref SummaryAssessmentDateMonth);
                SummaryAssessmentDateMonth.Text = AssessmentDateMonth.Text;
                DateControlHelper.SetupDayDateControlItems(ref SummaryAssessmentDateDays, SummaryAssessmentDateMonth.SelectedIndex);
                SummaryAssessmentDateDays.Text = AssessmentDateDays.Text;
                // The summary date controls start enabled even with no summary test chosen; their
                // SelectionChanged handlers ignore changes until one of the three test options is
                // checked.
                SummaryAssessmentDateDays.IsEnabled = SummaryAssessmentDateYear.IsEnabled = true;

                // Set the first initial textbox cursor focus at the title text box
                TitleTextBox.Focus();

                // Computes the initial age from today's date, which also sets the employment combo
                // and the summary-statement options to match that age.
                RefreshAge();
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndThrowException(ex);
            }
        }
        #endregion

        /// <summary>
        /// Invokes subscribers only when any are attached; with none the call does nothing. An
        /// exception thrown by a subscriber is handed to ExceptionHelper.LogAndThrowException.
        /// </summary>
        protected void OnAdministrationFormCreatedEvent()
        {
            try
            {
                AdministrationFormCreatedEvent?.Invoke(this, EventArgs.Empty);
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndThrowException(ex);
            }
        }

        /// <summary>
        /// Recomputes the age from the assessment date and updates everything that depends on it:
        /// the age label, the date's red or normal state, the employment combo and, through
        /// FormValidationHelper, the summary-statement options. It does nothing unless month, year
        /// and day all have an index above 0. Throughout this page, index 0 counts as no selection.
        /// </summary>
        private void RefreshAge()
        {
            try
            {
                if (AssessmentDateMonth.SelectedIndex > 0 && AssessmentDateYear.SelectedIndex > 0 && AssessmentDateDays.SelectedIndex > 0)
                {
                    string monthIndex = AssessmentDateMonth.SelectedIndex.ToString();
                    string assessDateYear = AssessmentDateYear.SelectedValue.ToString();
                    string assessDateDays = AssessmentDateDays.SelectedValue.ToString();
                    // The final false goes to the helper's last parameter, whereas
                    // RequiredFieldsFilled passes true there. validateAgeDate runs only when this
                    // call succeeds, so a failure here skips the second check and leaves
                    // isValidDate false.
                    bool isValidDate = AgeCalculationHelper.RefreshAge(monthIndex, assessDateYear, assessDateDays, out ageYear, out ageMonth, false);
                    if (isValidDate)
                    {
                        isValidDate = AgeCalculationHelper.validateAgeDate(assessDateDays, assessDateYear, monthIndex, false);
                    }

                    // The label is refreshed from ageYear and ageMonth even when the date is
                    // invalid, using whatever values the helper left in them.
                    ClientAge.Text = AgeCalculationHelper.GetAgeText(ageYear, ageMonth);

                    SetAssessmentDateValidState(isValidDate);

                    // Make the employment status combo box not editable if age 75 years or over, or under 17
                    if (ageYear >= 75 || ageYear < 17)
                    {
                        EmploymentStatusComboBox.IsEnabled = false;
                        EmploymentStatusComboBox.SelectedIndex = 0;
                        // The LostFocus handler is called directly with null arguments so the Work
                        // fields and the description box follow the forced selection at once. That
                        // handler reads only its sender, so null event arguments are harmless.
                        EmploymentStatusComboBox_LostFocus(EmploymentStatusComboBox, null);
                    }
                    else
                    {
                        EmploymentStatusComboBox.IsEnabled = true;
                        EmploymentStatusComboBox_LostFocus(EmploymentStatusComboBox, null);
                    }

                    bool updatedSummaryStmt = false;
                    // The helper receives the four summary radio buttons by reference and may
                    // change their state for this age. When it reports an update,
                    // SummaryStmtNone_Click disables the summary options and clears FSIQ.
                    FormValidationHelper.ValidateSummaryStatementTest(ageYear, ageMonth, ref SummaryStmtNone, ref SummaryStmtWPPSI4, ref SummaryStmtWISC5,
                        ref SummaryStmtWAIS4, out updatedSummaryStmt);
                    if (updatedSummaryStmt)
                    {
                        // Null arguments are fine here because SummaryStmtNone_Click uses neither
                        // its sender nor its event arguments.
                        SummaryStmtNone_Click(null, null);
                    }
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndThrowException(ex);
            }
        }

        /// <summary>
        /// Shows a zero age while the date selection is incomplete; ageYear and ageMonth keep their
        /// previous values.
        /// </summary>
        private void InvalidateAge()
        {
            try
            {
                ClientAge.Text = "0 years 0 months";
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndThrowException(ex);
            }
        }

        #region Create Model From View
        /// <summary>
        /// Create model from view
        /// </summary>
        /// <returns>Model</returns>
        public AdministrationFormModel CreateModelFromView()
        {
            // Copies every input into a new AdministrationFormModel. Numeric boxes go through
            // int.TryParse, so an empty or non-numeric box, such as a Work raw score showing
            // "N/A", leaves that property at its default instead of failing. Any exception,
            // including one from building either date, is logged and turns the result into null,
            // which SaveFormButton_Click treats as a failed save.
            AdministrationFormModel returnValue = null;

            try
            {
                returnValue = new AdministrationFormModel();
                // Convert.ToInt32 turns a missing AdministrationID entry (null) into 0, but a
                // missing FormID entry makes ToString throw, so the method returns null.
                returnValue.AdministrationID = Convert.ToInt32(Application.Current.Properties["AdministrationID"]);
                returnValue.FormID = Application.Current.Properties["FormID"].ToString();
                returnValue.Title = TitleTextBox.Text;
                // The month combo's SelectedIndex is used directly as the month number: index 3
                // becomes month 3. An index of 0, or a day the chosen month lacks, makes the
                // DateTime constructor throw, and the method returns null.
                returnValue.AssessmentDate = new System.DateTime(Convert.ToInt32(AssessmentDateYear.Text), AssessmentDateMonth.SelectedIndex, Convert.ToInt32(AssessmentDateDays.Text));

                int temp;
                if (int.TryParse(EducationInYearsTextBox.Text, out temp))
                {
                    returnValue.EducationInYears = temp;
                }

                returnValue.Occupation = OccupationTextBox.Text;
                returnValue.EmploymentStatus = EmploymentStatusComboBox.Text;
                returnValue.EmploymentStatusDescription = EmploymentStatusDescribeTextBox.Text;
                // IsChecked is a nullable bool and is stored unchanged, so an indeterminate check
                // box passes null to the model.
                returnValue.AnyDisablingConditions = AnyDisablingConditionsCheckBox.IsChecked;
                returnValue.AnyDisablingConditionsDescription = AnyDisablingConditionsDescriptionTextBox.Text;

                // Each score and count below uses the same pattern: temp is reused, and a failed
                // parse skips the assignment without resetting anything already set.
                if (int.TryParse(CommunicationRawScoreTextBox.Text, out temp))
                {
                    returnValue.CommunicationRawScore = temp;
                }

                if (int.TryParse(CommunicationNumberOfSkippedItemsTextBox.Text, out temp))
                {
                    returnValue.CommunicationNumberOfSkippedItems = temp;
                }

                if (int.TryParse(CommunicationNumberOfGuessedItemsTextBox.Text, out temp))
                {
                    returnValue.CommunicationNumberOfGuessedItems = temp;
                }
                if (int.TryParse(CommunityUseRawScoreTextBox.Text, out temp))
                {
                    returnValue.CommunityUseRawScore = temp;
                }

                if (int.TryParse(CommunityUseNumberOfSkippedItemsTextBox.Text, out temp))
                {
                    returnValue.CommunityUseNumberOfSkippedItems = temp;
                }

                if (int.TryParse(CommunityUseNumberOfGuessedItemsTextBox.Text, out temp))
                {
                    returnValue.CommunityUseNumberOfGuessedItems = temp;
                }

                if (int.TryParse(FunctionalAcademicsRawScoreTextBox.Text, out temp))
                {
                    returnValue.FunctionalAcademicsRawScore = temp;
                }

                if (int.TryParse(FunctionalAcademicsNumberOfSkippedItemsTextBox.Text, out temp))
                {
                    returnValue.FunctionalAcademicsNumberOfSkippedItems = temp;
                }

                if (int.TryParse(FunctionalAcademicsNumberOfGuessedItemsTextBox.Text, out temp))
                {
                    returnValue.FunctionalAcademicsNumberOfGuessedItems = temp;
                }

                if (int.TryParse(HomeLivingRawScoreTextBox.Text, out temp))
                {
                    returnValue.HomeLivingRawScore = temp;
                }

                if (int.TryParse(HomeLivingNumberOfSkippedItemsTextBox.Text, out temp))
                {
                    returnValue.HomeLivingNumberOfSkippedItems = temp;
                }

                if (int.TryParse(HomeLivingNumberOfGuessedItemsTextBox.Text, out temp))
                {
                    returnValue.HomeLivingNumberOfGuessedItems = temp;
                }

                if (int.TryParse(HealthAndSafetyRawScoreTextBox.Text, out temp))
                {
                    returnValue.HealthAndSafetyRawScore = temp;
                }

                if (int.TryParse(HealthAndSafetyNumberOfSkippedItemsTextBox.Text, out temp))
                {
                    returnValue.HealthAndSafetyNumberOfSkippedItems = temp;
                }

                if (int.TryParse(HealthAndSafetyNumberOfGuessedItemsTextBox.Text, out temp))
                {
                    returnValue.HealthAndSafetyNumberOfGuessedItems = temp;
                }

                if (int.TryParse(LeisureRawScoreTextBox.Text, out temp))
                {
                    returnValue.LeisureRawScore = temp;
                }

                if (int.TryParse(LeisureNumberOfSkippedItemsTextBox.Text, out temp))
                {
                    returnValue.LeisureNumberOfSkippedItems = temp;
                }

                if (int.TryParse(LeisureNumberOfGuessedItemsTextBox.Text, out temp))
                {
                    returnValue.LeisureNumberOfGuessedItems = temp;
                }

                if (int.TryParse(SelfCareRawScoreTextBox.Text, out temp))
                {
                    returnValue.SelfCareRawScore = temp;
                }

                if (int.TryParse(SelfCareNumberOfSkippedItemsTextBox.Text, out temp))
                {
                    returnValue.SelfCareNumberOfSkippedItems = temp;
                }

                if (int.TryParse(SelfCareNumberOfGuessedItemsTextBox.Text, out temp))
                {
                    returnValue.SelfCareNumberOfGuessedItems = temp;
                }

                if (int.TryParse(SelfDirectionRawScoreTextBox.Text, out temp))
                {
                    returnValue.SelfDirectionRawScore = temp;
                }

                if (int.TryParse(SelfDirectionNumberOfSkippedItemsTextBox.Text, out temp))
                {
                    returnValue.SelfDirectionNumberOfSkippedItems = temp;
                }

                if (int.TryParse(SelfDirectionNumberOfGuessedItemsTextBox.Text, out temp))
                {
                    returnValue.SelfDirectionNumberOfGuessedItems = temp;
                }

                if (int.TryParse(SocialRawScoreTextBox.Text, out temp))
                {
                    returnValue.SocialRawScore = temp;
                }

                if (int.TryParse(SocialNumberOfSkippedItemsTextBox.Text, out temp))
                {
                    returnValue.SocialNumberOfSkippedItems = temp;
                }

                if (int.TryParse(SocialNumberOfGuessedItemsTextBox.Text, out temp))
                {
                    returnValue.SocialNumberOfGuessedItems = temp;
                }

                // The Work & Motor boxes fill the model's Motor* properties.
                if (int.TryParse(WorkMotorRawScoreTextBox.Text, out temp))
                {
                    returnValue.MotorRawScore = temp;
                }

                if (int.TryParse(WorkMotorNumberOfSkippedItemsTextBox.Text, out temp))
                {
                    returnValue.MotorNumberOfSkippedItems = temp;
                }

                if (int.TryParse(WorkMotorNumberOfGuessedItemsTextBox.Text, out temp))
                {
                    returnValue.MotorNumberOfGuessedItems = temp;
                }

                // When neither confidence radio button is checked, ConfidenceInterval keeps the
                // model's default value.
                if (ConfidenceInterval90.IsChecked == true)
                {
                    returnValue.ConfidenceInterval = 90;
                }
                else if (ConfidenceInterval95.IsChecked == true)
                {
                    returnValue.ConfidenceInterval = 95;
                }

                // The stored comparison group is the radio button's Tag text, taken from the XAML;
                // a null Tag would make ToString throw and the method return null.
                if (ComparisonGroupGACMeanRadioButton.IsChecked == true)
                {
                    returnValue.ComparisonGroup = ComparisonGroupGACMeanRadioButton.Tag.ToString();
                }
                else if (ComparisonGroupDomainMeansRadioButton.IsChecked == true)
                {
                    returnValue.ComparisonGroup = ComparisonGroupDomainMeansRadioButton.Tag.ToString();
                }


                returnValue.ReasonForReferral = ReasonForReferralTextBox.Text;
                // Built whether or not a summary test is chosen, so a summary date with month
                // index 0 fails the whole model even when the summary statement is None.
                returnValue.SummaryAssessmentDate = new DateTime(Convert.ToInt32(SummaryAssessmentDateYear.Text), SummaryAssessmentDateMonth.SelectedIndex, Convert.ToInt32(SummaryAssessmentDateDays.Text));
                // The three options are tested in a fixed order and the first checked one supplies
                // the stored label; FSIQ is read only in this branch, and "None" is stored
                // otherwise.
                if (SummaryStmtWPPSI4.IsChecked == true || SummaryStmtWISC5.IsChecked == true || SummaryStmtWAIS4.IsChecked == true)
                {
                    if (SummaryStmtWPPSI4.IsChecked == true)
                    {
                        returnValue.AdditionalSummary = "WPPSI-IV";
                    }
                    else if (SummaryStmtWISC5.IsChecked == true)
                    {
                        returnValue.AdditionalSummary = "WISC-V";
                    }
                    else if (SummaryStmtWAIS4.IsChecked == true)
                    {
                        returnValue.AdditionalSummary = "WAIS-IV";
                    }

                    // FSIQ stays at the model's default if the text does not parse, for instance
                    // when it is empty.
                    if (int.TryParse(FSIQText.Text, out temp))
                    {
                        returnValue.FSIQ = temp;
                    }
                }
                else
                {
                    returnValue.AdditionalSummary = "None";
                }
            }
            catch (Exception ex)
            {
                // Only the exception message is logged; the caller just sees null.
                ExceptionHelper.LogException(ex.Message);
                returnValue = null;
            }

            return returnValue;
        }
        #endregion

        #region Save

        /// <summary>
        /// Handler for SaveButton and for the Alt+S binding, and it can also be called with null
        /// event arguments. It checks required fields, then full validity, then builds and inserts
        /// the model. A required-field failure always shows the generic message, while validity
        /// failures show a message only when showMsg is true. The wait cursor is restored and
        /// FormCloseClick reset after every attempt, whether or not it succeeded.
        /// </summary>
        public void SaveFormButton_Click(object sender, RoutedEventArgs e)
        {
            // Kept so the original cursor can be restored after the wait cursor, whichever path
            // the method takes.
            Cursor _cursor = Cursor;
            Cursor = Cursors.Wait;

            try
            {
                // A missing FormCloseClick entry counts as false.
                bool isClose = Application.Current.Properties["FormCloseClick"] != null && Convert.ToBoolean(Application.Current.Properties["FormCloseClick"]);
                // True only for the button named SaveButton; the hotkey path passes the page and
                // yields false. A null sender makes GetType throw, which ends in the catch's retry
                // message.
                bool isSaveClick = ((sender.GetType() == typeof(Button)) && (((Button)sender).Name == "SaveButton"));
                if (RequiredFieldsFilled(false))
                {
                    // Example: a hotkey save with FormCloseClick unset calls
                    // IsSaveFormValid(false), so an age outside 16 to 89 blocks the save without
                    // any message. A button click or a close-triggered save shows the message.
                    if (IsSaveFormValid(isClose || isSaveClick))
                    {
                        AdministrationFormModel modelFromView = CreateModelFromView();
                        if (modelFromView == null)
                        {
                            // A null model means CreateModelFromView already logged its own
                            // failure; throwing moves control to the catch so the user still sees
                            // the retry warning.
                            Exception ex = new Exception();
                            throw ex;
                        }

                        AdministrationFormService formService = new AdministrationFormService();
                        // Insert Administration (Form) record
                        formService.InsertAdministrationForm(modelFromView);

                        // Records in the shared properties that a new form was inserted; this line
                        // is reached only after InsertAdministrationForm returns.
                        Application.Current.Properties["SavedNewForm"] = true;


                        // With non-null event arguments, from the button or the hotkey, listeners
                        // are told the form was created.
                        if (e != null) // don't redirect if this is triggered by form closing
                        {
                            OnAdministrationFormCreatedEvent();
                        }
                    }
                }
                else
                {
                    FormValidationHelper.ShowRequiredValidationErrorMessage();
                }
            }
            catch (Exception ex)
            {
                // Any exception from validation, model building, the insert or a subscriber ends
                // here as a warning asking the user to retry.
                ExceptionHelper.LogAndShowException(ex, ExceptionHelper.ExceptionClass.Invalid, null, "Error occurred while saving form, please retry.", MessageBoxButton.OK, MessageBoxImage.Warning);
            }

            // Placed after the catch, so the flag is cleared on success, on failure and on
            // validation rejection alike, and a close-triggered save never carries it into the
            // next save.
            Application.Current.Properties["FormCloseClick"] = false; // Set form close click back to false in case it was true
            Cursor = _cursor;
        }

        /// <summary>
        /// Shared target of the F1 and Alt+H bindings; it passes 0 to
        /// ConstantsHelper.AppHelpClicked.
        /// </summary>
        private void AppHelp_Click(object sender, RoutedEventArgs e)
        {
            ConstantsHelper.AppHelpClicked(0);
        }
        #endregion

        #region Navigation Control

        /// <summary>
        /// Reapplies the order that enables days only after a month and the year only after a day,
        /// each time one of the date combos gains focus.
        /// </summary>
        private void AssessmentDate_GotFocus(object sender, RoutedEventArgs e)
        {
            try
            {
                EnableAssessmentDateFields();
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndShowException(ex, ExceptionHelper.ExceptionClass.Invalid, null, "Invalid age", MessageBoxButton.OK, MessageBoxImage.Warning);
            }
        }

        /// <summary>
        /// Resets both shared date-message flags to false each time an assessment-date combo loses
        /// focus.
        /// </summary>
        private void AssessmentDate_LostFocus(object sender, RoutedEventArgs e)
        {
            try
            {
                Application.Current.Properties["ShowFormInvalidAssessDateDobMsg"] = false;
                Application.Current.Properties["ShowFormInvalidAssessDateMsg"] = false;
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogException(ex.Message);
            }
        }

        /// <summary>
        /// Rebuilds the day list for the newly chosen month while trying to keep the selected day,
        /// then refreshes or zeroes the age.
        /// </summary>
        private void AssessmentDateMonth_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                // The event can fire while InitializeComponent is still building the page, before
                // AssessmentDateDays exists; the null check skips that early pass.
                if (AssessmentDateDays != null)
                {
                    // Taken before Items.Clear, because clearing the items resets the selection.
                    int previousSelected = AssessmentDateDays.SelectedIndex;

                    AssessmentDateDays.Items.Clear();
                    DateControlHelper.SetupDayDateControlItems(ref AssessmentDateDays, AssessmentDateMonth.SelectedIndex);

                    // Example: index 30 kept into a rebuilt list of 30 items is out of range (30
                    // >= 30), so the selection falls back to 0 and the checks below see no day.
                    AssessmentDateDays.SelectedIndex = previousSelected >= AssessmentDateDays.Items.Count ? 0 : previousSelected;
                    if (AssessmentDateYear.SelectedIndex > 0 && AssessmentDateMonth.SelectedIndex > 0 && AssessmentDateDays.SelectedIndex > 0)
                    {
                        RefreshAge();
                    }
                    else if (AssessmentDateMonth.SelectedIndex < 1)
                    {
                        InvalidateAge();
                    }

                    // Only the button's colour is refreshed here; its enabled state stays whatever
                    // earlier handlers set.
                    SaveButton.Foreground = SaveButton.IsEnabled ? Brushes.White : Brushes.Gray;
                    EnableAssessmentDateFields();
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndShowException(ex, ExceptionHelper.ExceptionClass.Invalid, null, "Invalid age", MessageBoxButton.OK, MessageBoxImage.Warning);
            }
        }

        /// <summary>
        /// A chosen day unlocks the year combo, then the age and the Save button are recomputed;
        /// clearing the day zeroes the age.
        /// </summary>
        private void AssessmentDateDays_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                AssessmentDateYear.IsEnabled = true;
                if (AssessmentDateYear.SelectedIndex > 0 && AssessmentDateMonth.SelectedIndex > 0 && AssessmentDateDays.SelectedIndex > 0)
                {
                    RefreshAge();
                }
                else if (AssessmentDateDays.SelectedIndex < 1)
                {
                    // Overwritten a few lines later by RequiredFieldsFilled, which also returns
                    // false while no day is chosen.
                    SaveButton.IsEnabled = false;
                    InvalidateAge();
                }

                SaveButton.IsEnabled = RequiredFieldsFilled(false);
                SaveButton.Foreground = SaveButton.IsEnabled ? Brushes.White : Brushes.Gray;
                // Runs after the year was forced on above, so the year stays enabled only when a
                // day is actually selected.
                EnableAssessmentDateFields();
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndShowException(ex, ExceptionHelper.ExceptionClass.Invalid, null, "Invalid age", MessageBoxButton.OK, MessageBoxImage.Warning);
            }
        }

        /// <summary>
        /// Days follow the month choice and the year follows the day choice; each check looks only
        /// at the control before it in that order.
        /// </summary>
        private void EnableAssessmentDateFields()
        {
            try
            {
                AssessmentDateDays.IsEnabled = AssessmentDateMonth.SelectedIndex > 0;
                AssessmentDateYear.IsEnabled = AssessmentDateDays.SelectedIndex > 0;
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndShowException(ex, ExceptionHelper.ExceptionClass.Invalid, null, "Invalid age", MessageBoxButton.OK, MessageBoxImage.Warning);
            }
        }

        /// <summary>
        /// Same flow as the day handler: a complete date refreshes the age, removing the year
        /// zeroes it, and the Save button then follows RequiredFieldsFilled.
        /// </summary>
        private void AssessmentDateYear_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                if (AssessmentDateYear.SelectedIndex > 0 && AssessmentDateMonth.SelectedIndex > 0 && AssessmentDateDays.SelectedIndex > 0)
                {
                    RefreshAge();
                }
                else if (AssessmentDateYear.SelectedIndex < 1)
                {
                    InvalidateAge();
                }

                SaveButton.IsEnabled = RequiredFieldsFilled(false);
                SaveButton.Foreground = SaveButton.IsEnabled ? Brushes.White : Brushes.Gray;
                EnableAssessmentDateFields();
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndShowException(ex, ExceptionHelper.ExceptionClass.Invalid, null, "Invalid age", MessageBoxButton.OK, MessageBoxImage.Warning);
            }
        }

        /// <summary>
        /// Focus loss and every text change both run the same title check.
        /// </summary>
        private void TitleTextBox_LostFocus(object sender, RoutedEventArgs e)
        {
            TitleValidate();
        }

        private void TitleTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            TitleValidate();
        }

        /// <summary>
        /// A blank or whitespace-only title paints the box red and disables Save. A non-blank title
        /// lets RequiredFieldsFilled decide, and that call also clears the red border. The button
        /// text is white when enabled and gray when not.
        /// </summary>
        private void TitleValidate()
        {
            try
            {
                if (String.IsNullOrEmpty(TitleTextBox.Text.Trim()))
                {
                    TitleTextBox.BorderBrush = Brushes.Red;
                    SaveButton.IsEnabled = false;
                }
                else
                {
                    SaveButton.IsEnabled = RequiredFieldsFilled(false);
                }

                SaveButton.Foreground = SaveButton.IsEnabled ? Brushes.White : Brushes.Gray;
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogException(ex.Message + "-inputting text");
            }
        }

        /// <summary>
        /// Gaining focus sets a black border so a red error border disappears while the user edits;
        /// RequiredFieldsFilled later clears it to the style default.
        /// </summary>
        private void TitleTextBox_GotFocus(object sender, RoutedEventArgs e)
        {
            try
            {
                TitleTextBox.BorderBrush = Brushes.Black;
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogException(ex.Message + "-inputting text");
            }
        }

        /// <summary>
        /// Public function that will be called if program needs to validate state of page before it can do things
        /// </summary>
        /// <returns>True if all is good, else false</returns>
        public bool RequiredFieldsFilled(bool isSaveClick = false)
        {
            // Checks the fields Save depends on and paints their error states along the way: the
            // title, the assessment date and, when a summary test is chosen, the summary date and
            // FSIQ text. A failing check sets validated to false, but later checks still run, so
            // all errors show at once. isSaveClick reaches validateAgeDate; every call in this
            // page passes false.
            bool validated = true;
            try
            {
                if (String.IsNullOrEmpty(TitleTextBox.Text.Trim()))
                {
                    TitleTextBox.BorderBrush = Brushes.Red;
                    validated = false;
                }
                else
                {
                    TitleTextBox.ClearValue(Control.BorderBrushProperty);
                }

                string monthIndex = AssessmentDateMonth.SelectedIndex.ToString();
                // With no year item selected, SelectedValue is null and ToString throws; the catch
                // then logs and returns false, skipping the remaining checks and their border
                // updates.
                string assessDateYear = AssessmentDateYear.SelectedValue.ToString();
                string assessDateDays = AssessmentDateDays.SelectedValue.ToString();
                bool isInvalidAge = false;
                // The order of this short-circuit matters: the index checks run first, so
                // RefreshAge is reached only when all three parts are chosen, and validateAgeDate
                // only when RefreshAge succeeds. Here RefreshAge gets true as its last argument
                // and rewrites ageYear and ageMonth.
                if (AssessmentDateYear.SelectedIndex <= 0 || AssessmentDateMonth.SelectedIndex <= 0 || AssessmentDateDays.SelectedIndex <= 0 || !AgeCalculationHelper.RefreshAge(monthIndex, assessDateYear, assessDateDays, out ageYear, out ageMonth, true) ||
                    !AgeCalculationHelper.validateAgeDate(assessDateDays, assessDateYear, monthIndex, isSaveClick))
                {
                    SetAssessmentDateValidState(false);
                    validated = false;
                    // Records the assessment-date failure so the summary-date check below receives
                    // false for its last argument instead of isSaveClick.
                    isInvalidAge = true;
                }
                else
                {
                    SetAssessmentDateValidState(true);
                }

                // Hidden up front, so with no summary test chosen the label stays hidden; only
                // SetSummaryAssessmentDateValidState(false) shows it again.
                SummaryAssessmentDateValidationLabel.Visibility = System.Windows.Visibility.Hidden;
                // .Value throws if any of these IsChecked values is null, and the catch then
                // returns false.
                if (SummaryStmtWAIS4.IsChecked.Value || SummaryStmtWISC5.IsChecked.Value || SummaryStmtWPPSI4.IsChecked.Value)
                {
                    // Here the month is read as the selected ComboBoxItem's displayed content, not
                    // its index; the cast needs the items to be ComboBoxItem objects.
                    monthIndex = ((ComboBoxItem)SummaryAssessmentDateMonth.SelectedItem).Content.ToString();
                    assessDateYear = SummaryAssessmentDateYear.SelectedValue.ToString();
                    assessDateDays = SummaryAssessmentDateDays.SelectedValue.ToString();

                    // No RefreshAge call is made for the summary date, so it passes once all three
                    // indexes are above 0 and validateAgeDate accepts it.
                    if (SummaryAssessmentDateYear.SelectedIndex <= 0 || SummaryAssessmentDateMonth.SelectedIndex <= 0 || SummaryAssessmentDateDays.SelectedIndex <= 0 ||
                        !AgeCalculationHelper.validateAgeDate(assessDateDays, assessDateYear, monthIndex, (isSaveClick && !isInvalidAge)))
                    {
                        SetSummaryAssessmentDateValidState(false);

                        validated = false;
                    }
                    else
                    {
                        SetSummaryAssessmentDateValidState(true);
                    }

                    // Only emptiness is checked here; any content rules are applied by
                    // FSIQValidate.
                    if (string.IsNullOrEmpty(FSIQText.Text.Trim()))
                    {
                        FSIQValidationLabel.Visibility = System.Windows.Visibility.Visible;
                        FSIQText.BorderBrush = Brushes.Red;
                        validated = false;
                    }
                    else
                    {
                        FSIQValidationLabel.Visibility = System.Windows.Visibility.Hidden;
                        FSIQText.ClearValue(Control.BorderBrushProperty);
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception counts as not filled, so Save stays disabled.
                ExceptionHelper.LogException(ex.Message);
                validated = false;
            }

            return validated;
        }

        /// <returns>True if form is valid for saving, else false</returns>
        public bool IsSaveFormValid(bool showMsg = true)
        {
            // Full check run on save after RequiredFieldsFilled passes. It rejects an unusable
            // assessment date or an age outside MIN_AGE to MAX_AGE. When a summary test is chosen,
            // it also rejects an unusable summary date or an FSIQ that FSIQValidate rejects. It
            // builds a comma-separated list of failing fields and passes it, with the raw date
            // parts, to FormValidationHelper.ShowValidationMsg when showMsg is true.
            bool validated = true;
            try
            {
                string missingFields = string.Empty;
                bool isInvalidAge = false;
                bool isInvalidAssessDate = false;
                bool isInvalidSummaryAssessDate = false;

                // A missing year or day selection makes SelectedValue null and ToString throw, so
                // the catch returns false without any message.
                string monthIndex = AssessmentDateMonth.SelectedIndex.ToString();
                string assessDateYear = AssessmentDateYear.SelectedValue.ToString();
                string assessDateDays = AssessmentDateDays.SelectedValue.ToString();
                // Both helper calls pass false as their last argument. Age limits are checked only
                // when the date itself is usable, so a bad date sets isInvalidAssessDate and never
                // isInvalidAge.
                if (AgeCalculationHelper.RefreshAge(monthIndex, assessDateYear, assessDateDays, out ageYear, out ageMonth, false) &&
                    AgeCalculationHelper.validateAgeDate(assessDateDays, assessDateYear, monthIndex, false))
                {
                    //Assessment date validation for min & max years allowed
                    if (ageYear < MIN_AGE || ageYear > MAX_AGE)
                    {
                        // Example: ageYear values 16 and 89 pass, while 15 or 90 set this flag.
                        isInvalidAge = true;
                    }
                }
                else
                {
                    isInvalidAssessDate = true;
                }

                if (isInvalidAge || isInvalidAssessDate)
                {
                    SetAssessmentDateValidState(false);
                    // ", " is added only when something is already listed, giving for example
                    // "Assessment Date, FSIQ" when those two checks fail.
                    missingFields += string.IsNullOrEmpty(missingFields) ? string.Empty : ", ";
                    missingFields += "Assessment Date";
                    validated = false;
                }

                //Summary S start
                string sdemMonthIndex = null;
                // These stay null when no summary test is chosen and are passed to
                // ShowValidationMsg that way.
                string sumAssessDateYear = null;
                string sumAssessDateDays = null;
                if (SummaryStmtWAIS4.IsChecked.Value || SummaryStmtWISC5.IsChecked.Value || SummaryStmtWPPSI4.IsChecked.Value)
                {
                    sdemMonthIndex = SummaryAssessmentDateMonth.SelectedIndex.ToString();
                    sumAssessDateYear = SummaryAssessmentDateYear.SelectedValue.ToString();
                    sumAssessDateDays = SummaryAssessmentDateDays.SelectedValue.ToString();

                    // The out targets are the page's ageYear and ageMonth fields, so after this
                    // call they hold the age at the summary date.
                    if (!AgeCalculationHelper.RefreshAge(sdemMonthIndex, sumAssessDateYear, sumAssessDateDays, out ageYear, out ageMonth, false) ||
                        !AgeCalculationHelper.validateAgeDate(sumAssessDateDays, sumAssessDateYear, sdemMonthIndex, false))
                    {
                        isInvalidSummaryAssessDate = true;
                        SummaryAssessmentDateValidationLabel.Visibility = Visibility.Visible;
                        missingFields += string.IsNullOrEmpty(missingFields) ? string.Empty : ", ";
                        missingFields += "Summary AssessmentXDate";
                        validated = false;
                    }

                    // Fsiq validation
                    if (!FSIQValidate(false))
                    {
                        FSIQValidationLabel.Visibility = System.Windows.Visibility.Visible;
                        missingFields += string.IsNullOrEmpty(missingFields) ? string.Empty : ", ";
                        missingFields += "FSIQ";
                        validated = false;
                    }
                }

                //Proceed if not validated
                if (!validated)
                {
                    // With showMsg false the failure is silent and the caller only receives false.
                    if (showMsg)
                    {
                        FormValidationHelper.ShowValidationMsg(missingFields, isInvalidAge, isInvalidAssessDate, monthIndex, assessDateDays, assessDateYear, isInvalidSummaryAssessDate, sdemMonthIndex, sumAssessDateDays, sumAssessDateYear);
                    }
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogException(ex.Message + "-Invalid form error");
                validated = false;
            }

            return validated;
        }
        #endregion

        #region Demographic

        /// <summary>
        /// Toggling either way sets the description box's enabled state to match the check and
        /// empties it, so unchecking discards any description. A sender that is not a CheckBox
        /// makes cb null, and the resulting error is only logged.
        /// </summary>
        private void AnyDisablingConditionsCheckBox_Changed(object sender, RoutedEventArgs e)
        {
            try
            {
                CheckBox cb = sender as CheckBox;
                AnyDisablingConditionsDescriptionTextBox.IsEnabled = cb.IsChecked.Value;
                AnyDisablingConditionsDescriptionTextBox.Text = string.Empty;
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogException(ex.Message + "-inputting disab cond");
            }
        }

        /// <summary>
        /// Applies the employment choice to dependent fields. Any index above 1 first enables the
        /// description box, but the content checks below decide its final state. A part-time or
        /// full-time job unlocks the Work &amp; Motor boxes and clears the description, "Other"
        /// unlocks the description, and anything else disables both and puts "N/A" in the Work raw
        /// score.
        /// </summary>
        private void EmploymentStatusComboBox_LostFocus(object sender, RoutedEventArgs e)
        {
            try
            {
                ComboBox control = sender as ComboBox;
                EmploymentStatusDescribeTextBox.IsEnabled = control.SelectedIndex > 1;
                // A null SelectedItem makes the Content access throw; the error is only logged.
                ComboBoxItem selection = (ComboBoxItem)control.SelectedItem;
                if (selection.Content.ToString() == "Part-time job" || selection.Content.ToString() == "Full-time job")
                {
                    // Removes the "N/A" placeholder only; a real score typed earlier is kept.
                    WorkMotorRawScoreTextBox.Text = WorkMotorRawScoreTextBox.Text == "N/A" ? "" : WorkMotorRawScoreTextBox.Text;
                    WorkMotorRawScoreTextBox.IsEnabled = true;
                    WorkMotorNumberOfSkippedItemsTextBox.IsEnabled = true;
                    WorkMotorNumberOfGuessedItemsTextBox.IsEnabled = true;
                    this.EmploymentStatusDescribeTextBox.IsEnabled = false;
                    this.EmploymentStatusDescribeTextBox.Text = "";
                }
                else
                {
                    if (selection.Content.ToString() == "Other")
                    {
                        this.EmploymentStatusDescribeTextBox.IsEnabled = true;
                    }
                    else
                    {
                        this.EmploymentStatusDescribeTextBox.IsEnabled = false;
                        this.EmploymentStatusDescribeTextBox.Text = "";
                    }

                    // "N/A" fails int.TryParse, so the raw-score range handler ignores it and
                    // CreateModelFromView leaves MotorRawScore at its default.
                    WorkMotorRawScoreTextBox.Text = "N/A";
                    WorkMotorRawScoreTextBox.IsEnabled = false;
                    WorkMotorNumberOfSkippedItemsTextBox.IsEnabled = false;
                    // Clearing these boxes raises their TextChanged handlers, which do nothing for
                    // empty text because TryParse fails.
                    WorkMotorNumberOfSkippedItemsTextBox.Text = "";
                    WorkMotorNumberOfGuessedItemsTextBox.IsEnabled = false;
                    WorkMotorNumberOfGuessedItemsTextBox.Text = "";
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogException(ex.Message + "-selecting employment");
            }
        }

        private void GenderComboBox_LostFocus(object sender, RoutedEventArgs e)
        {
            try
            {
                GenderValidationLabel.Visibility = (this.EmploymentStatusComboBox.SelectedIndex > 0) ? System.Windows.Visibility.Hidden : System.Windows.Visibility.Visible;
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogException(ex.Message + "-selecting gender");
            }
        }

        /// <summary>
        /// A keystroke that DataValidationHelper.IsTextAllowed refuses is marked handled, so it
        /// never reaches the box. The number is only parsed later, with int.TryParse, in
        /// CreateModelFromView.
        /// </summary>
        private void EducationInYearsTextBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            try
            {
                AdministrationFormService sce = new AdministrationFormService();

                if (!DataValidationHelper.IsTextAllowed(e.Text))
                {
                    MessageBox.Show("Education in Years must be numeric", "Invalid Education in years", MessageBoxButton.OK,
                        MessageBoxImage.Warning);
                    e.Handled = true;
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogException(ex.Message + "-selecting education");
            }
        }

        private void FirstNameTextBox_LostFocus(object sender, RoutedEventArgs e)
        {
            FirstNameValidate();
        }

        private void FirstNameTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            FirstNameValidate();
        }

        /// <summary>
        /// Same pattern as TitleValidate for the first-name box: blank text paints it red and
        /// disables Save, and otherwise RequiredFieldsFilled sets the button.
        /// </summary>
        private void FirstNameValidate()
        {
            try
            {
                if (String.IsNullOrEmpty(FirstNameTextBox.Text.Trim()))
                {
                    FirstNameTextBox.BorderBrush = Brushes.Red;
                    SaveButton.IsEnabled = false;
                }
                else
                {
                    SaveButton.IsEnabled = RequiredFieldsFilled(false);
                }

                SaveButton.Foreground = SaveButton.IsEnabled ? Brushes.White : Brushes.Gray;
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogException(ex.Message + "-inputting text");
            }
        }

        /// <summary>
        /// Gaining focus resets the border to black while the user types.
        /// </summary>
        private void FirstNameTextBox_GotFocus(object sender, RoutedEventArgs e)
        {
            try
            {
                FirstNameTextBox.BorderBrush = Brushes.Black;
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogException(ex.Message + "-inputting text");
            }
        }
        #endregion

        #region Work & Motor Control

        /// <summary>
        /// Shared keystroke filter used by every raw-score box: refused text triggers a warning and
        /// is dropped by setting Handled.
        /// </summary>
        private void CommunicationRawScoreTextBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            try
            {
                if (!DataValidationHelper.IsTextAllowed(e.Text))
                {
                    MessageBox.Show("Raw Score must be numeric", "Invalid Raw Score", MessageBoxButton.OK, MessageBoxImage.Warning);
                    e.Handled = true;
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogException(ex.Message + "-inputting text");
            }
        }

        /// <summary>
        /// Range check after each change. Empty or non-integer text makes TryParse fail and is
        /// ignored. An integer that IsRangeValid rejects for 0 to COMM_MAX is reported with the
        /// helper's message and the box is emptied. Emptying raises this handler again, and the
        /// empty text then passes through. Example: "999999999999" overflows int, so TryParse fails
        /// and no range message appears.
        /// </summary>
        private void CommunicationNumberOfSkippedItems_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                // Validate Range
                string returnMessage;
                int val;
                TextBox _tb = sender as TextBox;
                bool isInt = int.TryParse(_tb.Text, out val);

                // Convert.ToInt32 repeats the parse already held in val; it cannot throw here
                // because isInt guards it.
                if (isInt && !DataValidationHelper.IsRangeValid(0, COMM_MAX, Convert.ToInt32(_tb.Text), out returnMessage, "none"))
                {
                    MessageBox.Show(returnMessage, "Skipped Items out of range", MessageBoxButton.OK,
                        MessageBoxImage.Warning);
                    _tb.Text = string.Empty;
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogException(ex.Message + "-inputting text");
            }
        }

        /// <summary>
        /// Guessed Communication items share the same 0 to COMM_MAX bounds as the skipped items.
        /// </summary>
        private void CommunicationNumberOfGuessedItems_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                // Validate Range
                string returnMessage;
                int val;
                TextBox _tb = sender as TextBox;
                bool isInt = int.TryParse(_tb.Text, out val);
                if (isInt && !DataValidationHelper.IsRangeValid(0, COMM_MAX, Convert.ToInt32(_tb.Text), out returnMessage, "none"))
                {
                    MessageBox.Show(returnMessage, "Guessed Items out of range", MessageBoxButton.OK, MessageBoxImage.Warning);
                    _tb.Text = string.Empty;
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogException(ex.Message + "-inputting text");
            }
        }

        /// <summary>
        /// The raw score uses the same bounds but passes the label "Communication" to IsRangeValid,
        /// while the count boxes pass "none".
        /// </summary>
        private void CommunicationRawScoreTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                string returnMessage;
                int val;
                TextBox _tb = sender as TextBox;
                bool isInt = int.TryParse(_tb.Text, out val);
                if (isInt && !DataValidationHelper.IsRangeValid(0, COMM_MAX, Convert.ToInt32(_tb.Text), out returnMessage, "Communication"))
                {
                    MessageBox.Show(returnMessage, "Raw Score out of range", MessageBoxButton.OK, MessageBoxImage.Warning);
                    _tb.Text = string.Empty;
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogException(ex.Message + "-inputting text");
            }
        }

        /// <summary>
        /// Community Use raw-score filter; the range handlers for this domain all use COMMUSE_MAX.
        /// </summary>
        private void CommunityUseRawScoreTextBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            try
            {
                if (!DataValidationHelper.IsTextAllowed(e.Text))
                {
                    MessageBox.Show("Raw Score must be numeric", "Invalid Raw Score", MessageBoxButton.OK, MessageBoxImage.Warning);
                    e.Handled = true;
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogException(ex.Message + "-inputting text");
            }
        }

        /// <summary>
        /// Entering 73 here hands IsRangeValid the call (0, COMMUSE_MAX, 73, ...); if the helper
        /// rejects it, the box is emptied.
        /// </summary>
        private void CommunityUseNumberOfSkippedItemsTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                // Validate Range
                string returnMessage;
                int val;
                TextBox _tb = sender as TextBox;
                bool isInt = int.TryParse(_tb.Text, out val);

                if (isInt && !DataValidationHelper.IsRangeValid(0, COMMUSE_MAX, Convert.ToInt32(_tb.Text), out returnMessage, "none"))
                {
                    MessageBox.Show(returnMessage, "Skipped Items out of range", MessageBoxButton.OK, MessageBoxImage.Warning);
                    _tb.Text = string.Empty;
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogException(ex.Message + "-inputting text");
            }
        }

        /// <summary>
        /// Guessed Community Use items follow the same empty-on-reject rule as the skipped box
        /// above.
        /// </summary>
        private void CommunityUseNumberOfGuessedItemsTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                // Validate Range
                string returnMessage;
                int val;
                TextBox _tb = sender as TextBox;
                bool isInt = int.TryParse(_tb.Text, out val);
                if (isInt && !DataValidationHelper.IsRangeValid(0, COMMUSE_MAX, Convert.ToInt32(_tb.Text), out returnMessage, "none"))
                {
                    MessageBox.Show(returnMessage, "Guessed Items out of range", MessageBoxButton.OK, MessageBoxImage.Warning);
                    _tb.Text = string.Empty;
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogException(ex.Message + "-inputting text");
            }
        }

        /// <summary>
        /// Passes "Community Use" as the label so the helper's message can name the domain.
        /// </summary>
        private void CommunityUseRawScoreTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                string returnMessage;
                int val;
                TextBox _tb = sender as TextBox;
                bool isInt = int.TryParse(_tb.Text, out val);
                if (isInt && !DataValidationHelper.IsRangeValid(0, COMMUSE_MAX, Convert.ToInt32(_tb.Text), out returnMessage, "Community Use"))
                {
                    MessageBox.Show(returnMessage, "Raw Score out of range", MessageBoxButton.OK, MessageBoxImage.Warning);
                    _tb.Text = string.Empty;
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogException(ex.Message + "-inputting text");
            }
        }

        /// <summary>
        /// Keystroke filter for the Functional Academics raw score.
        /// </summary>
        private void FunctionalAcademicsRawScoreTextBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            try
            {
                if (!DataValidationHelper.IsTextAllowed(e.Text))
                {
                    MessageBox.Show("Raw Score must be numeric", "Invalid Raw Score", MessageBoxButton.OK, MessageBoxImage.Warning);
                    e.Handled = true;
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogException(ex.Message + "-inputting text");
            }
        }

        /// <summary>
        /// Skipped Functional Academics items are bounded by FA_MAX.
        /// </summary>
        private void FunctionalAcademicsNumberOfSkippedItemsTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                // Validate Range
                string returnMessage;
                int val;
                TextBox _tb = sender as TextBox;
                bool isInt = int.TryParse(_tb.Text, out val);

                if (isInt && !DataValidationHelper.IsRangeValid(0, FA_MAX, Convert.ToInt32(_tb.Text), out returnMessage, "none"))
                {
                    MessageBox.Show(returnMessage, "Skipped Items out of range", MessageBoxButton.OK, MessageBoxImage.Warning);
                    _tb.Text = string.Empty;
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogException(ex.Message + "-inputting text");
            }
        }

        /// <summary>
        /// Guessed Functional Academics items, also bounded by FA_MAX.
        /// </summary>
        private void FunctionalAcademicsNumberOfGuessedItemsTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                // Validate Range
                string returnMessage;
                int val;
                TextBox _tb = sender as TextBox;
                bool isInt = int.TryParse(_tb.Text, out val);
                if (isInt && !DataValidationHelper.IsRangeValid(0, FA_MAX, Convert.ToInt32(_tb.Text), out returnMessage, "none"))
                {
                    MessageBox.Show(returnMessage, "Guessed Items out of range", MessageBoxButton.OK, MessageBoxImage.Warning);
                    _tb.Text = string.Empty;
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogException(ex.Message + "-inputting text");
            }
        }

        /// <summary>
        /// Uses ACADEMICS_LBL as its label, the constant declared with the other bounds at the top
        /// of the class.
        /// </summary>
        private void FunctionalAcademicsRawScoreTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                string returnMessage;
                int val;
                TextBox _tb = sender as TextBox;
                bool isInt = int.TryParse(_tb.Text, out val);
                if (isInt && !DataValidationHelper.IsRangeValid(0, FA_MAX, Convert.ToInt32(_tb.Text), out returnMessage, ACADEMICS_LBL))
                {
                    MessageBox.Show(returnMessage, "Raw Score out of range", MessageBoxButton.OK, MessageBoxImage.Warning);
                    _tb.Text = string.Empty;
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogException(ex.Message + "-inputting text");
            }
        }

        /// <summary>
        /// Keystroke filter for the Home Living raw score.
        /// </summary>
        private void HomeLivingRawScoreTextBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            try
            {
                if (!DataValidationHelper.IsTextAllowed(e.Text))
                {
                    MessageBox.Show("Raw Score must be numeric", "Invalid Raw Score", MessageBoxButton.OK, MessageBoxImage.Warning);
                    e.Handled = true;
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogException(ex.Message + "-inputting text");
            }
        }

        /// <summary>
        /// Home Living counts are bounded by HLSL_MAX, the same constant its raw score uses.
        /// </summary>
        private void HomeLivingNumberOfSkippedItemsTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                // Validate Range
                string returnMessage;
                int val;
                TextBox _tb = sender as TextBox;
                bool isInt = int.TryParse(_tb.Text, out val);
                if (isInt && !DataValidationHelper.IsRangeValid(0, HLSL_MAX, Convert.ToInt32(_tb.Text), out returnMessage, "none"))
                {
                    MessageBox.Show(returnMessage, "Skipped Items out of range", MessageBoxButton.OK, MessageBoxImage.Warning);
                    _tb.Text = string.Empty;
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogException(ex.Message + "-inputting text");
            }
        }

        /// <summary>
        /// Guessed Home Living items follow the same 0 to HLSL_MAX rule.
        /// </summary>
        private void HomeLivingNumberOfGuessedItemsTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                // Validate Range
                string returnMessage;
                int val;
                TextBox _tb = sender as TextBox;
                bool isInt = int.TryParse(_tb.Text, out val);
                if (isInt && !DataValidationHelper.IsRangeValid(0, HLSL_MAX, Convert.ToInt32(_tb.Text), out returnMessage, "none"))
                {
                    MessageBox.Show(returnMessage, "Guessed Items out of range", MessageBoxButton.OK, MessageBoxImage.Warning);
                    _tb.Text = string.Empty;
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogException(ex.Message + "-inputting text");
            }
        }

        /// <summary>
        /// Passes HLSL_LBL as the domain label for the helper's message.
        /// </summary>
        private void HomeLivingRawScoreTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                string returnMessage;
                int val;
                TextBox _tb = sender as TextBox;
                bool isInt = int.TryParse(_tb.Text, out val);
                if (isInt && !DataValidationHelper.IsRangeValid(0, HLSL_MAX, Convert.ToInt32(_tb.Text), out returnMessage, HLSL_LBL))
                {
                    MessageBox.Show(returnMessage, "Raw Score out of range", MessageBoxButton.OK, MessageBoxImage.Warning);
                    _tb.Text = string.Empty;
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogException(ex.Message + "-inputting text");
            }
        }

        /// <summary>
        /// Keystroke filter for the Health and Safety raw score.
        /// </summary>
        private void HealthAndSafetyRawScoreTextBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            try
            {
                if (!DataValidationHelper.IsTextAllowed(e.Text))
                {
                    MessageBox.Show("Raw Score must be numeric", "Invalid Raw Score", MessageBoxButton.OK, MessageBoxImage.Warning);
                    e.Handled = true;
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogException(ex.Message + "-inputting text");
            }
        }

        /// <summary>
        /// Health and Safety counts use HEALTH_MAX; typing 61 sends (0, HEALTH_MAX, 61, ...) to
        /// IsRangeValid.
        /// </summary>
        private void HealthAndSafetyNumberOfSkippedItemsTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                // Validate Range
                string returnMessage;
                int val;
                TextBox _tb = sender as TextBox;
                bool isInt = int.TryParse(_tb.Text, out val);
                if (isInt && !DataValidationHelper.IsRangeValid(0, HEALTH_MAX, Convert.ToInt32(_tb.Text), out returnMessage, "none"))
                {
                    MessageBox.Show(returnMessage, "Skipped Items out of range", MessageBoxButton.OK, MessageBoxImage.Warning);
                    _tb.Text = string.Empty;
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogException(ex.Message + "-inputting text");
            }
        }

        /// <summary>
        /// The lowercase "items" in this handler's name must match the event attribute in the XAML
        /// exactly, or the page will not bind it.
        /// </summary>
        private void HealthAndSafetyNumberOfGuesseditemsTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                // Validate Range
                string returnMessage;
                int val;
                TextBox _tb = sender as TextBox;
                bool isInt = int.TryParse(_tb.Text, out val);
                if (isInt && !DataValidationHelper.IsRangeValid(0, HEALTH_MAX, Convert.ToInt32(_tb.Text), out returnMessage, "none"))
                {
                    MessageBox.Show(returnMessage, "Guessed Items out of range", MessageBoxButton.OK, MessageBoxImage.Warning);
                    _tb.Text = string.Empty;
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogException(ex.Message + "-inputting text");
            }
        }

        /// <summary>
        /// Raw score with the inline label "Health and Safety".
        /// </summary>
        private void HealthAndSafetyRawScoreTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                string returnMessage;
                int val;
                TextBox _tb = sender as TextBox;
                bool isInt = int.TryParse(_tb.Text, out val);
                if (isInt && !DataValidationHelper.IsRangeValid(0, HEALTH_MAX, Convert.ToInt32(_tb.Text), out returnMessage, "Health and Safety"))
                {
                    MessageBox.Show(returnMessage, "Raw Score out of range", MessageBoxButton.OK, MessageBoxImage.Warning);
                    _tb.Text = string.Empty;
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogException(ex.Message + "-inputting text");
            }
        }

        /// <summary>
        /// Keystroke filter for the Leisure raw score.
        /// </summary>
        private void LeisureRawScoreTextBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            try
            {
                if (!DataValidationHelper.IsTextAllowed(e.Text))
                {
                    MessageBox.Show("Raw Score must be numeric", "Invalid Raw Score", MessageBoxButton.OK, MessageBoxImage.Warning);
                    e.Handled = true;
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogException(ex.Message + "-inputting text");
            }
        }

        /// <summary>
        /// Leisure counts are bounded by LEISURE_MAX.
        /// </summary>
        private void LeisureNumberOfSkippedItemsTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                // Validate Range
                string returnMessage;
                int val;
                TextBox _tb = sender as TextBox;
                bool isInt = int.TryParse(_tb.Text, out val);
                if (isInt && !DataValidationHelper.IsRangeValid(0, LEISURE_MAX, Convert.ToInt32(_tb.Text), out returnMessage, "none"))
                {
                    MessageBox.Show(returnMessage, "Skipped Items out of range", MessageBoxButton.OK, MessageBoxImage.Warning);
                    _tb.Text = string.Empty;
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogException(ex.Message + "-inputting text");
            }
        }

        /// <summary>
        /// Guessed Leisure items, again bounded by LEISURE_MAX.
        /// </summary>
        private void LeisureNumberOfGuessedItemsTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                // Validate Range
                string returnMessage;
                int val;
                TextBox _tb = sender as TextBox;
                bool isInt = int.TryParse(_tb.Text, out val);
                if (isInt && !DataValidationHelper.IsRangeValid(0, LEISURE_MAX, Convert.ToInt32(_tb.Text), out returnMessage, "none"))
                {
                    MessageBox.Show(returnMessage, "Guessed Items out of range", MessageBoxButton.OK, MessageBoxImage.Warning);
                    _tb.Text = string.Empty;
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogException(ex.Message + "-inputting text");
            }
        }

        /// <summary>
        /// Raw score with the inline label "Leisure".
        /// </summary>
        private void LeisureRawScoreTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                string returnMessage;
                int val;
                TextBox _tb = sender as TextBox;
                bool isInt = int.TryParse(_tb.Text, out val);
                if (isInt && !DataValidationHelper.IsRangeValid(0, LEISURE_MAX, Convert.ToInt32(_tb.Text), out returnMessage, "Leisure"))
                {
                    MessageBox.Show(returnMessage, "Raw Score out of range", MessageBoxButton.OK, MessageBoxImage.Warning);
                    _tb.Text = string.Empty;
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogException(ex.Message + "-inputting text");
            }
        }

        /// <summary>
        /// Keystroke filter for the Self-Care raw score.
        /// </summary>
        private void SelfCareRawScoreTextBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            try
            {
                if (!DataValidationHelper.IsTextAllowed(e.Text))
                {
                    MessageBox.Show("Raw Score must be numeric", "Invalid Raw Score", MessageBoxButton.OK, MessageBoxImage.Warning);
                    e.Handled = true;
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogException(ex.Message + "-inputting text");
            }
        }

        /// <summary>
        /// Self-Care counts are bounded by SELFCARE_MAX.
        /// </summary>
        private void SelfCareNumberOfSkippedItemsTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                // Validate Range
                string returnMessage;
                int val;
                TextBox _tb = sender as TextBox;
                bool isInt = int.TryParse(_tb.Text, out val);
                if (isInt && !DataValidationHelper.IsRangeValid(0, SELFCARE_MAX, Convert.ToInt32(_tb.Text), out returnMessage, "none"))
                {
                    MessageBox.Show(returnMessage, "Skipped Items out of range", MessageBoxButton.OK, MessageBoxImage.Warning);
                    _tb.Text = string.Empty;
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogException(ex.Message + "-inputting text");
            }
        }

        /// <summary>
        /// Guessed Self-Care items, bounded by SELFCARE_MAX.
        /// </summary>
        private void SelfCareNumberOfGuessedItemsTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                // Validate Range
                string returnMessage;
                int val;
                TextBox _tb = sender as TextBox;
                bool isInt = int.TryParse(_tb.Text, out val);
                if (isInt && !DataValidationHelper.IsRangeValid(0, SELFCARE_MAX, Convert.ToInt32(_tb.Text), out returnMessage, "none"))
                {
                    MessageBox.Show(returnMessage, "Guessed Items out of range", MessageBoxButton.OK, MessageBoxImage.Warning);
                    _tb.Text = string.Empty;
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogException(ex.Message + "-inputting text");
            }
        }

        /// <summary>
        /// Raw score with the inline label "Self-Care".
        /// </summary>
        private void SelfCareRawScoreTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                string returnMessage;
                int val;
                TextBox _tb = sender as TextBox;
                bool isInt = int.TryParse(_tb.Text, out val);
                if (isInt && !DataValidationHelper.IsRangeValid(0, SELFCARE_MAX, Convert.ToInt32(_tb.Text), out returnMessage, "Self-Care"))
                {
                    MessageBox.Show(returnMessage, "Raw Score out of range", MessageBoxButton.OK, MessageBoxImage.Warning);
                    _tb.Text = string.Empty;
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogException(ex.Message + "-inputting text");
            }
        }

        /// <summary>
        /// Keystroke filter for the Self-Direction raw score.
        /// </summary>
        private void SelfDirectionRawScoreTextBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            try
            {
                if (!DataValidationHelper.IsTextAllowed(e.Text))
                {
                    MessageBox.Show("Raw Score must be numeric", "Invalid Raw Score", MessageBoxButton.OK, MessageBoxImage.Warning);
                    e.Handled = true;
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogException(ex.Message + "-inputting text");
            }
        }

        /// <summary>
        /// Self-Direction counts are bounded by SELFDIR_MAX.
        /// </summary>
        private void SelfDirectionNumberOfSkippedItemsTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                // Validate Range
                string returnMessage;
                int val;
                TextBox _tb = sender as TextBox;
                bool isInt = int.TryParse(_tb.Text, out val);
                if (isInt && !DataValidationHelper.IsRangeValid(0, SELFDIR_MAX, Convert.ToInt32(_tb.Text), out returnMessage, "none"))
                {
                    MessageBox.Show(returnMessage, "Skipped Items out of range", MessageBoxButton.OK, MessageBoxImage.Warning);
                    _tb.Text = string.Empty;
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogException(ex.Message + "-inputting text");
            }
        }

        /// <summary>
        /// Guessed Self-Direction items, bounded by SELFDIR_MAX.
        /// </summary>
        private void SelfDirectionNumberOfGuessedItemsTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                // Validate Range
                string returnMessage;
                int val;
                TextBox _tb = sender as TextBox;
                bool isInt = int.TryParse(_tb.Text, out val);
                if (isInt && !DataValidationHelper.IsRangeValid(0, SELFDIR_MAX, Convert.ToInt32(_tb.Text), out returnMessage, "none"))
                {
                    MessageBox.Show(returnMessage, "Guessed Items out of range", MessageBoxButton.OK, MessageBoxImage.Warning);
                    _tb.Text = string.Empty;
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogException(ex.Message + "-inputting text");
            }
        }

        /// <summary>
        /// Raw score with the inline label "Self-Direction".
        /// </summary>
        private void SelfDirectionRawScoreTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                string returnMessage;
                int val;
                TextBox _tb = sender as TextBox;
                bool isInt = int.TryParse(_tb.Text, out val);
                if (isInt && !DataValidationHelper.IsRangeValid(0, SELFDIR_MAX, Convert.ToInt32(_tb.Text), out returnMessage, "Self-Direction"))
                {
                    MessageBox.Show(returnMessage, "Raw Score out of range", MessageBoxButton.OK, MessageBoxImage.Warning);
                    _tb.Text = string.Empty;
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogException(ex.Message + "-inputting text");
            }
        }

        /// <summary>
        /// Keystroke filter for the Social raw score.
        /// </summary>
        private void SocialRawScoreTextBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            try
            {
                if (!DataValidationHelper.IsTextAllowed(e.Text))
                {
                    MessageBox.Show("Raw Score must be numeric", "Invalid Raw Score", MessageBoxButton.OK, MessageBoxImage.Warning);
                    e.Handled = true;
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogException(ex.Message + "-inputting text");
            }
        }

        /// <summary>
        /// Social counts are bounded by SOCIAL_MAX.
        /// </summary>
        private void SocialNumberOfSkippedItemsTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                // Validate Range
                string returnMessage;
                int val;
                TextBox _tb = sender as TextBox;
                bool isInt = int.TryParse(_tb.Text, out val);
                if (isInt && !DataValidationHelper.IsRangeValid(0, SOCIAL_MAX, Convert.ToInt32(_tb.Text), out returnMessage, "none"))
                {
                    MessageBox.Show(returnMessage, "Skipped Items out of range", MessageBoxButton.OK, MessageBoxImage.Warning);
                    _tb.Text = string.Empty;
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogException(ex.Message + "-inputting text");
            }
        }

        /// <summary>
        /// Guessed Social items, bounded by SOCIAL_MAX.
        /// </summary>
        private void SocialNumberOfGuessedItemsTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                // Validate Range
                string returnMessage;
                int val;
                TextBox _tb = sender as TextBox;
                bool isInt = int.TryParse(_tb.Text, out val);
                if (isInt && !DataValidationHelper.IsRangeValid(0, SOCIAL_MAX, Convert.ToInt32(_tb.Text), out returnMessage, "none"))
                {
                    MessageBox.Show(returnMessage, "Guessed Items out of range", MessageBoxButton.OK, MessageBoxImage.Warning);
                    _tb.Text = string.Empty;
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogException(ex.Message + "-inputting text");
            }
        }

        /// <summary>
        /// Raw score with the inline label "Social".
        /// </summary>
        private void SocialRawScoreTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                string returnMessage;
                int val;
                TextBox _tb = sender as TextBox;
                bool isInt = int.TryParse(_tb.Text, out val);
                if (isInt && !DataValidationHelper.IsRangeValid(0, SOCIAL_MAX, Convert.ToInt32(_tb.Text), out returnMessage, "Social"))
                {
                    MessageBox.Show(returnMessage, "Raw Score out of range", MessageBoxButton.OK, MessageBoxImage.Warning);
                    _tb.Text = string.Empty;
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogException(ex.Message + "-inputting text");
            }
        }

        /// <summary>
        /// Keystroke filter for the Work &amp; Motor raw score; it only applies while the
        /// employment handler has left the box enabled.
        /// </summary>
        private void WorkMotorRawScoreTextBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            try
            {
                if (!DataValidationHelper.IsTextAllowed(e.Text))
                {
                    MessageBox.Show("Raw Score must be numeric", "Invalid Raw Score", MessageBoxButton.OK, MessageBoxImage.Warning);
                    e.Handled = true;
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogException(ex.Message + "-inputting text");
            }
        }

        /// <summary>
        /// Work &amp; Motor counts are bounded by WKMO_MAX and are cleared and disabled by the
        /// employment handler when the employment choice is not a job.
        /// </summary>
        private void WorkMotorNumberOfSkippedItemsTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                // Validate Range
                string returnMessage;
                int val;
                TextBox _tb = sender as TextBox;
                bool isInt = int.TryParse(_tb.Text, out val);
                if (isInt && !DataValidationHelper.IsRangeValid(0, WKMO_MAX, Convert.ToInt32(_tb.Text), out returnMessage, "none"))
                {
                    MessageBox.Show(returnMessage, "Skipped Items out of range", MessageBoxButton.OK, MessageBoxImage.Warning);
                    _tb.Text = string.Empty;
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogException(ex.Message + "-inputting text");
            }
        }



        /// <summary>
        /// Guessed Work &amp; Motor items, bounded by WKMO_MAX.
        /// </summary>
        private void WorkMotorNumberOfGuessedItemsTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                // Validate Range
                string returnMessage;
                int val;
                TextBox _tb = sender as TextBox;
                bool isInt = int.TryParse(_tb.Text, out val);
                if (isInt && !DataValidationHelper.IsRangeValid(0, WKMO_MAX, Convert.ToInt32(_tb.Text), out returnMessage, "none"))
                {
                    MessageBox.Show(returnMessage, "Guessed Items out of range", MessageBoxButton.OK, MessageBoxImage.Warning);
                    _tb.Text = string.Empty;
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogException(ex.Message + "-inputting text");
            }
        }

        /// <summary>
        /// Uses WKMO_LBL as its label. The "N/A" placeholder written by the employment handler
        /// fails TryParse, so it skips the range check.
        /// </summary>
        private void WorkMotorRawScoreTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                string returnMessage;
                int val;
                TextBox _tb = sender as TextBox;
                bool isInt = int.TryParse(_tb.Text, out val);
                if (isInt && !DataValidationHelper.IsRangeValid(0, WKMO_MAX, Convert.ToInt32(_tb.Text), out returnMessage, WKMO_LBL))
                {
                    MessageBox.Show(returnMessage, "Raw Score out of range", MessageBoxButton.OK, MessageBoxImage.Warning);
                    _tb.Text = string.Empty;
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogException(ex.Message + "-inputting text");
            }
        }
        #endregion

        #region Summary Statement Page

        /// <summary>
        /// Turns the summary statement off: disables the options panel, hides both summary labels,
        /// recomputes Save and empties FSIQ. Clearing FSIQText raises its TextChanged handler, so
        /// FSIQValidate runs once more with no test chosen. RefreshAge also calls this with null
        /// arguments.
        /// </summary>
        private void SummaryStmtNone_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                SummaryStatementOptions.IsEnabled = false;
                SummaryAssessmentDateValidationLabel.Visibility = System.Windows.Visibility.Hidden;
                FSIQValidationLabel.Visibility = System.Windows.Visibility.Hidden;
                SaveButton.IsEnabled = RequiredFieldsFilled(false);
                SaveButton.Foreground = SaveButton.IsEnabled ? Brushes.White : Brushes.Gray;
                FSIQText.Text = string.Empty;
                // Hidden again after the clear, in case the FSIQValidate run triggered by clearing
                // the text made the label visible.
                FSIQValidationLabel.Visibility = System.Windows.Visibility.Hidden;
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndShowException(ex, ExceptionHelper.ExceptionClass.Warn, "Error Occurred", "Inputs invalid, please check and retry.", MessageBoxButton.OK, MessageBoxImage.Warning);
            }
        }

        /// <summary>
        /// Choosing a test enables the summary options and rechecks Save, which from then on also
        /// needs a usable summary date and FSIQ text.
        /// </summary>
        private void SummaryStmtWISC5_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                this.SummaryStatementOptions.IsEnabled = true;
                this.SaveButton.IsEnabled = RequiredFieldsFilled(false);
                SaveButton.Foreground = SaveButton.IsEnabled ? Brushes.White : Brushes.Gray;
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndShowException(ex, ExceptionHelper.ExceptionClass.Warn, "Error Occurred", "Inputs invalid, please check and retry.", MessageBoxButton.OK, MessageBoxImage.Warning);
            }
        }

        /// <summary>
        /// Identical to the other two test handlers; the chosen option only matters later, when
        /// CreateModelFromView and FSIQValidate read it.
        /// </summary>
        private void SummaryStmtWPPSI4_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                this.SummaryStatementOptions.IsEnabled = true;
                this.SaveButton.IsEnabled = RequiredFieldsFilled(false);
                SaveButton.Foreground = SaveButton.IsEnabled ? Brushes.White : Brushes.Gray;
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndShowException(ex, ExceptionHelper.ExceptionClass.Warn, "Error Occurred", "Inputs invalid, please check and retry.", MessageBoxButton.OK, MessageBoxImage.Warning);
            }
        }

        /// <summary>
        /// Same steps as the two handlers above.
        /// </summary>
        private void SummaryStmtWAIS4_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                this.SummaryStatementOptions.IsEnabled = true;
                this.SaveButton.IsEnabled = RequiredFieldsFilled(false);
                SaveButton.Foreground = SaveButton.IsEnabled ? Brushes.White : Brushes.Gray;
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndShowException(ex, ExceptionHelper.ExceptionClass.Warn, "Error Occurred", "Inputs invalid, please check and retry.", MessageBoxButton.OK, MessageBoxImage.Warning);
            }
        }

        /// <summary>
        /// Gaining focus reapplies the summary order: days after month, year after day.
        /// </summary>
        private void SummaryAssessmentDateMonth_GotFocus(object sender, RoutedEventArgs e)
        {
            try
            {
                EnableSummaryAssessmentDateFields();
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndShowException(ex, ExceptionHelper.ExceptionClass.Warn, "Error Occurred", "Inputs invalid, please check and retry.", MessageBoxButton.OK, MessageBoxImage.Warning);
            }
        }

        /// <summary>
        /// Acts only while a summary test is chosen. It rebuilds the summary day list for the new
        /// month, keeps the old day index when it still fits and then rechecks Save.
        /// </summary>
        private void SummaryAssessmentDateMonth_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                if (SummaryStmtWAIS4.IsChecked.Value || SummaryStmtWISC5.IsChecked.Value || SummaryStmtWPPSI4.IsChecked.Value)
                {
                    if (SummaryAssessmentDateDays != null)
                    {
                        // Taken before Items.Clear, because clearing the items resets the
                        // selection.
                        int previousSelected = SummaryAssessmentDateDays.SelectedIndex;

                        SummaryAssessmentDateDays.Items.Clear();
                        DateControlHelper.SetupDayDateControlItems(ref SummaryAssessmentDateDays, SummaryAssessmentDateMonth.SelectedIndex);

                        // As in the assessment picker, an index at or past the rebuilt list's
                        // count falls back to 0.
                        SummaryAssessmentDateDays.SelectedIndex = previousSelected >= SummaryAssessmentDateDays.Items.Count ? 0 : previousSelected;
                        // Taken together, the condition holds whenever a month is chosen; with
                        // month index 0, Save is disabled and the summary date is marked invalid.
                        if ((SummaryAssessmentDateYear.SelectedIndex > 0 && SummaryAssessmentDateMonth.SelectedIndex > 0 && SummaryAssessmentDateDays.SelectedIndex > 0) ||
                            SummaryAssessmentDateMonth.SelectedIndex > 0)
                        {
                            SaveButton.IsEnabled = RequiredFieldsFilled(false);
                        }
                        else
                        {
                            SaveButton.IsEnabled = false;
                            // Called with no argument, so the default false paints the three
                            // combos red and shows the label.
                            SetSummaryAssessmentDateValidState();
                        }

                        SaveButton.Foreground = SaveButton.IsEnabled ? Brushes.White : Brushes.Gray;
                        EnableSummaryAssessmentDateFields();
                    }
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndShowException(ex, ExceptionHelper.ExceptionClass.Invalid, null, "Invalid Summary Assessment Date", MessageBoxButton.OK, MessageBoxImage.Warning);
            }
        }

        private void SummaryAssessmentDateDays_GotFocus(object sender, RoutedEventArgs e)
        {
            try
            {
                EnableSummaryAssessmentDateFields();
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndShowException(ex, ExceptionHelper.ExceptionClass.Warn, "Error Occurred", "Inputs invalid, please check and retry.", MessageBoxButton.OK, MessageBoxImage.Warning);
            }
        }

        /// <summary>
        /// With a summary test chosen, a day change unlocks the year and rechecks Save when a day
        /// and a month are both chosen. Otherwise Save is disabled and the summary date is marked
        /// invalid.
        /// </summary>
        private void SummaryAssessmentDateDays_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                if (SummaryStmtWAIS4.IsChecked.Value || SummaryStmtWISC5.IsChecked.Value || SummaryStmtWPPSI4.IsChecked.Value)
                {
                    SummaryAssessmentDateYear.IsEnabled = true;
                    if (SummaryAssessmentDateDays.SelectedIndex > 0 && SummaryAssessmentDateMonth.SelectedIndex > 0 &&
                        SummaryAssessmentDateDays.SelectedIndex > 0)
                    {
                        SaveButton.IsEnabled = RequiredFieldsFilled(false);
                    }
                    else
                    {
                        SaveButton.IsEnabled = false;
                        SetSummaryAssessmentDateValidState();
                    }

                    SaveButton.Foreground = SaveButton.IsEnabled ? Brushes.White : Brushes.Gray;
                    EnableSummaryAssessmentDateFields();
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndShowException(ex, ExceptionHelper.ExceptionClass.Invalid, null, "Invalid Summary Assessment Date", MessageBoxButton.OK, MessageBoxImage.Warning);
            }
        }

        /// <summary>
        /// With a summary test chosen, any chosen year makes Save follow RequiredFieldsFilled.
        /// SetSummaryAssessmentDateValidState then runs with its default false, so its red borders
        /// and visible label replace whatever RequiredFieldsFilled set. With no test chosen, only
        /// the label is hidden.
        /// </summary>
        private void SummaryAssessmentDateYear_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                if (SummaryStmtWAIS4.IsChecked.Value || SummaryStmtWISC5.IsChecked.Value || SummaryStmtWPPSI4.IsChecked.Value)
                {
                    if ((SummaryAssessmentDateYear.SelectedIndex > 0 && SummaryAssessmentDateMonth.SelectedIndex > 0
                        && SummaryAssessmentDateDays.SelectedIndex > 0) || SummaryAssessmentDateYear.SelectedIndex > 0)
                    {
                        SaveButton.IsEnabled = RequiredFieldsFilled(false);
                        SetSummaryAssessmentDateValidState();
                    }
                    else
                    {
                        SaveButton.IsEnabled = false;
                    }

                    SaveButton.Foreground = SaveButton.IsEnabled ? Brushes.White : Brushes.Gray;
                    EnableSummaryAssessmentDateFields();
                }
                else
                {
                    this.SummaryAssessmentDateValidationLabel.Visibility = System.Windows.Visibility.Hidden;
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndShowException(ex, ExceptionHelper.ExceptionClass.Invalid, null, "Invalid Summary Assessment Date", MessageBoxButton.OK, MessageBoxImage.Warning);
            }
        }

        /// <summary>
        /// Days follow the summary month and the year follows the summary day, in the same order as
        /// EnableAssessmentDateFields.
        /// </summary>
        private void EnableSummaryAssessmentDateFields()
        {
            try
            {
                SummaryAssessmentDateDays.IsEnabled = SummaryAssessmentDateMonth.SelectedIndex > 0;
                SummaryAssessmentDateYear.IsEnabled = SummaryAssessmentDateDays.SelectedIndex > 0;
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndShowException(ex, ExceptionHelper.ExceptionClass.Warn, "Error Occurred", "Inputs invalid, please check and retry.", MessageBoxButton.OK, MessageBoxImage.Warning);
            }
        }

        /// <summary>
        /// Each edit validates with isTextChangedEvent true; the two focus-loss handlers below both
        /// pass false, so leaving the box runs the check twice.
        /// </summary>
        private void FSIQText_TextChanged(object sender, TextChangedEventArgs e)
        {
            this.FSIQValidate(true);
        }

        private void FSIQText_LostFocus(object sender, RoutedEventArgs e)
        {
            this.FSIQValidate(false);
        }

        private void FSIQText_PreviewLostKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            this.FSIQValidate(false);
        }

        /// <summary>
        /// Asks FSIQValidationHelper whether the text fits the chosen test, passing each radio
        /// button's nullable state. On rejection the label is shown and the text cleared, which
        /// raises TextChanged and runs this method again with true. Save is recomputed in both
        /// cases, and the return value reports only the helper's verdict. An exception returns
        /// false after a warning.
        /// </summary>
        private bool FSIQValidate(bool isTextChangedEvent = false)
        {
            bool returnValue = false;
            try
            {
                if (FSIQValidationHelper.ValidateFSIQ(this.FSIQText.Text, this.SummaryStmtWPPSI4.IsChecked, this.SummaryStmtWISC5.IsChecked, this.SummaryStmtWAIS4.IsChecked, isTextChangedEvent))
                {
                    this.FSIQValidationLabel.Visibility = System.Windows.Visibility.Hidden;
                    returnValue = true;
                }
                else
                {
                    this.FSIQValidationLabel.Visibility = System.Windows.Visibility.Visible;
                    this.FSIQText.Text = string.Empty;
                }

                this.SaveButton.IsEnabled = RequiredFieldsFilled(false);
                SaveButton.Foreground = SaveButton.IsEnabled ? Brushes.White : Brushes.Gray;
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndShowException(ex, ExceptionHelper.ExceptionClass.Warn, "Error Occurred", "Inputs invalid, please check and retry.", MessageBoxButton.OK, MessageBoxImage.Warning);
            }

            return returnValue;
        }
        #endregion

        #region Number of Skipped & Guessed validation

        /// <summary>
        /// Count-box keystroke filter. Unlike the raw-score filters, a failure inside this handler
        /// is shown to the user instead of only being logged.
        /// </summary>
        private void CommunicationNumberOfSkippedItems_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            try
            {
                if (!DataValidationHelper.IsTextAllowed(e.Text))
                {
                    MessageBox.Show("Number of Skipped Items must be numeric", "Invalid Raw Score", MessageBoxButton.OK, MessageBoxImage.Warning);
                    e.Handled = true;
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndShowException(ex, ExceptionHelper.ExceptionClass.Warn, "Error Occurred", "Inputs invalid, please check and retry.", MessageBoxButton.OK, MessageBoxImage.Warning);
            }
        }

        /// <summary>
        /// Guessed Communication items use the same filter as the skipped box.
        /// </summary>
        private void CommunicationNumberOfGuessedItems_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            try
            {
                if (!DataValidationHelper.IsTextAllowed(e.Text))
                {
                    MessageBox.Show("Number of Guessed Items must be numeric", "Invalid Raw Score", MessageBoxButton.OK, MessageBoxImage.Warning);
                    e.Handled = true;
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndShowException(ex, ExceptionHelper.ExceptionClass.Warn, "Error Occurred", "Inputs invalid, please check and retry.", MessageBoxButton.OK, MessageBoxImage.Warning);
            }
        }

        /// <summary>
        /// A refused keystroke here never reaches
        /// CommunityUseNumberOfSkippedItemsTextBox_TextChanged, so the range check only ever sees
        /// accepted characters.
        /// </summary>
        private void CommunityUseNumberOfSkippedItemsTextBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            try
            {
                if (!DataValidationHelper.IsTextAllowed(e.Text))
                {
                    MessageBox.Show("Number of Skipped Items must be numeric", "Invalid Raw Score", MessageBoxButton.OK, MessageBoxImage.Warning);
                    e.Handled = true;
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndShowException(ex, ExceptionHelper.ExceptionClass.Warn, "Error Occurred", "Inputs invalid, please check and retry.", MessageBoxButton.OK, MessageBoxImage.Warning);
            }
        }

        /// <summary>
        /// Guessed Community Use items, same filter.
        /// </summary>
        private void CommunityUseNumberOfGuessedItemsTextBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            try
            {
                if (!DataValidationHelper.IsTextAllowed(e.Text))
                {
                    MessageBox.Show("Number of Guessed Items must be numeric", "Invalid Raw Score", MessageBoxButton.OK, MessageBoxImage.Warning);
                    e.Handled = true;
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndShowException(ex, ExceptionHelper.ExceptionClass.Warn, "Error Occurred", "Inputs invalid, please check and retry.", MessageBoxButton.OK, MessageBoxImage.Warning);
            }
        }

        /// <summary>
        /// Skipped Functional Academics items, same filter.
        /// </summary>
        private void FunctionalAcademicsNumberOfSkippedItemsTextBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            try
            {
                if (!DataValidationHelper.IsTextAllowed(e.Text))
                {
                    MessageBox.Show("Number of Skipped Items must be numeric", "Invalid Raw Score", MessageBoxButton.OK, MessageBoxImage.Warning);
                    e.Handled = true;
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndShowException(ex, ExceptionHelper.ExceptionClass.Warn, "Error Occurred", "Inputs invalid, please check and retry.", MessageBoxButton.OK, MessageBoxImage.Warning);
            }
        }

        /// <summary>
        /// Guessed Functional Academics items, same filter.
        /// </summary>
        private void FunctionalAcademicsNumberOfGuessedItemsTextBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            try
            {
                if (!DataValidationHelper.IsTextAllowed(e.Text))
                {
                    MessageBox.Show("Number of Guessed Items must be numeric", "Invalid Raw Score", MessageBoxButton.OK, MessageBoxImage.Warning);
                    e.Handled = true;
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndShowException(ex, ExceptionHelper.ExceptionClass.Warn, "Error Occurred", "Inputs invalid, please check and retry.", MessageBoxButton.OK, MessageBoxImage.Warning);
            }
        }

        /// <summary>
        /// Skipped Home Living items, same filter.
        /// </summary>
        private void HomeLivingNumberOfSkippedItemsTextBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            try
            {
                if (!DataValidationHelper.IsTextAllowed(e.Text))
                {
                    MessageBox.Show("Number of Skipped Items must be numeric", "Invalid Raw Score", MessageBoxButton.OK, MessageBoxImage.Warning);
                    e.Handled = true;
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndShowException(ex, ExceptionHelper.ExceptionClass.Warn, "Error Occurred", "Inputs invalid, please check and retry.", MessageBoxButton.OK, MessageBoxImage.Warning);
            }
        }

        /// <summary>
        /// Guessed Home Living items, same filter.
        /// </summary>
        private void HomeLivingNumberOfGuessedItemsTextBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            try
            {
                if (!DataValidationHelper.IsTextAllowed(e.Text))
                {
                    MessageBox.Show("Number of Guessed Items must be numeric", "Invalid Raw Score", MessageBoxButton.OK, MessageBoxImage.Warning);
                    e.Handled = true;
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndShowException(ex, ExceptionHelper.ExceptionClass.Warn, "Error Occurred", "Inputs invalid, please check and retry.", MessageBoxButton.OK, MessageBoxImage.Warning);
            }
        }

        /// <summary>
        /// Skipped Health and Safety items, same filter.
        /// </summary>
        private void HealthAndSafetyNumberOfSkippedItemsTextBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            try
            {
                if (!DataValidationHelper.IsTextAllowed(e.Text))
                {
                    MessageBox.Show("Number of Skipped Items must be numeric", "Invalid Raw Score", MessageBoxButton.OK, MessageBoxImage.Warning);
                    e.Handled = true;
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndShowException(ex, ExceptionHelper.ExceptionClass.Warn, "Error Occurred", "Inputs invalid, please check and retry.", MessageBoxButton.OK, MessageBoxImage.Warning);
            }
        }

        /// <summary>
        /// As with its TextChanged handler, the lowercase "items" in this name must match the XAML
        /// event attribute exactly.
        /// </summary>
        private void HealthAndSafetyNumberOfGuesseditemsTextBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            try
            {
                if (!DataValidationHelper.IsTextAllowed(e.Text))
                {
                    MessageBox.Show("Number of Guessed Items must be numeric", "Invalid Raw Score", MessageBoxButton.OK, MessageBoxImage.Warning);
                    e.Handled = true;
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndShowException(ex, ExceptionHelper.ExceptionClass.Warn, "Error Occurred", "Inputs invalid, please check and retry.", MessageBoxButton.OK, MessageBoxImage.Warning);
            }
        }

        /// <summary>
        /// Skipped Leisure items, same filter.
        /// </summary>
        private void LeisureNumberOfSkippedItemsTextBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            try
            {
                if (!DataValidationHelper.IsTextAllowed(e.Text))
                {
                    MessageBox.Show("Number of Skipped Items must be numeric", "Invalid Raw Score", MessageBoxButton.OK, MessageBoxImage.Warning);
                    e.Handled = true;
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndShowException(ex, ExceptionHelper.ExceptionClass.Warn, "Error Occurred", "Inputs invalid, please check and retry.", MessageBoxButton.OK, MessageBoxImage.Warning);
            }
        }

        /// <summary>
        /// Guessed Leisure items, same filter.
        /// </summary>
        private void LeisureNumberOfGuessedItemsTextBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            try
            {
                if (!DataValidationHelper.IsTextAllowed(e.Text))
                {
                    MessageBox.Show("Number of Guessed Items must be numeric", "Invalid Raw Score", MessageBoxButton.OK, MessageBoxImage.Warning);
                    e.Handled = true;
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndShowException(ex, ExceptionHelper.ExceptionClass.Warn, "Error Occurred", "Inputs invalid, please check and retry.", MessageBoxButton.OK, MessageBoxImage.Warning);
            }
        }

        /// <summary>
        /// Skipped Self-Care items, same filter.
        /// </summary>
        private void SelfCareNumberOfSkippedItemsTextBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            try
            {
                if (!DataValidationHelper.IsTextAllowed(e.Text))
                {
                    MessageBox.Show("Number of Skipped Items must be numeric", "Invalid Raw Score", MessageBoxButton.OK, MessageBoxImage.Warning);
                    e.Handled = true;
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndShowException(ex, ExceptionHelper.ExceptionClass.Warn, "Error Occurred", "Inputs invalid, please check and retry.", MessageBoxButton.OK, MessageBoxImage.Warning);
            }
        }

        /// <summary>
        /// Guessed Self-Care items, same filter.
        /// </summary>
        private void SelfCareNumberOfGuessedItemsTextBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            try
            {
                if (!DataValidationHelper.IsTextAllowed(e.Text))
                {
                    MessageBox.Show("Number of Guessed Items must be numeric", "Invalid Raw Score", MessageBoxButton.OK, MessageBoxImage.Warning);
                    e.Handled = true;
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndShowException(ex, ExceptionHelper.ExceptionClass.Warn, "Error Occurred", "Inputs invalid, please check and retry.", MessageBoxButton.OK, MessageBoxImage.Warning);
            }
        }

        /// <summary>
        /// Skipped Self-Direction items, same filter.
        /// </summary>
        private void SelfDirectionNumberOfSkippedItemsTextBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            try
            {
                if (!DataValidationHelper.IsTextAllowed(e.Text))
                {
                    MessageBox.Show("Number of Skipped Items must be numeric", "Invalid Raw Score", MessageBoxButton.OK, MessageBoxImage.Warning);
                    e.Handled = true;
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndShowException(ex, ExceptionHelper.ExceptionClass.Warn, "Error Occurred", "Inputs invalid, please check and retry.", MessageBoxButton.OK, MessageBoxImage.Warning);
            }
        }

        /// <summary>
        /// Guessed Self-Direction items, same filter.
        /// </summary>
        private void SelfDirectionNumberOfGuessedItemsTextBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            try
            {
                if (!DataValidationHelper.IsTextAllowed(e.Text))
                {
                    MessageBox.Show("Number of Guessed Items must be numeric", "Invalid Raw Score", MessageBoxButton.OK, MessageBoxImage.Warning);
                    e.Handled = true;
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndShowException(ex, ExceptionHelper.ExceptionClass.Warn, "Error Occurred", "Inputs invalid, please check and retry.", MessageBoxButton.OK, MessageBoxImage.Warning);
            }
        }

        /// <summary>
        /// Skipped Social items, same filter.
        /// </summary>
        private void SocialNumberOfSkippedItemsTextBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            try
            {
                if (!DataValidationHelper.IsTextAllowed(e.Text))
                {
                    MessageBox.Show("Number of Skipped Items must be numeric", "Invalid Raw Score", MessageBoxButton.OK, MessageBoxImage.Warning);
                    e.Handled = true;
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndShowException(ex, ExceptionHelper.ExceptionClass.Warn, "Error Occurred", "Inputs invalid, please check and retry.", MessageBoxButton.OK, MessageBoxImage.Warning);
            }
        }

        /// <summary>
        /// Guessed Social items, same filter.
        /// </summary>
        private void SocialNumberOfGuessedItemsTextBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            try
            {
                if (!DataValidationHelper.IsTextAllowed(e.Text))
                {
                    MessageBox.Show("Number of Guessed Items must be numeric", "Invalid Raw Score", MessageBoxButton.OK, MessageBoxImage.Warning);
                    e.Handled = true;
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndShowException(ex, ExceptionHelper.ExceptionClass.Warn, "Error Occurred", "Inputs invalid, please check and retry.", MessageBoxButton.OK, MessageBoxImage.Warning);
            }
        }

        /// <summary>
        /// Skipped Work &amp; Motor items; the filter only matters while the employment handler
        /// keeps the box enabled.
        /// </summary>
        private void WorkMotorNumberOfSkippedItemsTextBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            try
            {
                if (!DataValidationHelper.IsTextAllowed(e.Text))
                {
                    MessageBox.Show("Number of Skipped Items must be numeric", "Invalid Raw Score", MessageBoxButton.OK, MessageBoxImage.Warning);
                    e.Handled = true;
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndShowException(ex, ExceptionHelper.ExceptionClass.Warn, "Error Occurred", "Inputs invalid, please check and retry.", MessageBoxButton.OK, MessageBoxImage.Warning);
            }
        }

        /// <summary>
        /// Guessed Work &amp; Motor items, with the same condition as the skipped box.
        /// </summary>
        private void WorkMotorNumberOfGuessedItemsTextBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            try
            {
                if (!DataValidationHelper.IsTextAllowed(e.Text))
                {
                    MessageBox.Show("Number of Guessed Items must be numeric", "Invalid Raw Score", MessageBoxButton.OK, MessageBoxImage.Warning);
                    e.Handled = true;
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndShowException(ex, ExceptionHelper.ExceptionClass.Warn, "Error Occurred", "Inputs invalid, please check and retry.", MessageBoxButton.OK, MessageBoxImage.Warning);
            }
        }
        #endregion

        /// <summary>
        /// Paints the three assessment-date combos and the label in one step. True clears each
        /// border back to its style value and hides the label; false, the default, sets red borders
        /// and shows the label. TextBox.BorderBrushProperty is the inherited
        /// Control.BorderBrushProperty, so ClearValue also works on the combo boxes.
        /// </summary>
        private void SetAssessmentDateValidState(bool isValid = false)
        {
            if (isValid)
            {
                AssessmentDateMonth.ClearValue(TextBox.BorderBrushProperty);
                AssessmentDateDays.ClearValue(TextBox.BorderBrushProperty);
                AssessmentDateYear.ClearValue(TextBox.BorderBrushProperty);
                AssessmentDateValidationLabel.Visibility = System.Windows.Visibility.Hidden;
            }
            else
            {
                AssessmentDateMonth.BorderBrush = Brushes.Red;
                AssessmentDateDays.BorderBrush = Brushes.Red;
                AssessmentDateYear.BorderBrush = Brushes.Red;
                AssessmentDateValidationLabel.Visibility = System.Windows.Visibility.Visible;
            }
        }

        /// <summary>
        /// Summary-date counterpart of SetAssessmentDateValidState. The summary handlers call it
        /// with no argument, so the default false marks the date invalid.
        /// </summary>
        private void SetSummaryAssessmentDateValidState(bool isValid = false)
        {
            if (isValid)
            {
                SummaryAssessmentDateMonth.ClearValue(TextBox.BorderBrushProperty);
                SummaryAssessmentDateDays.ClearValue(TextBox.BorderBrushProperty);
                SummaryAssessmentDateYear.ClearValue(TextBox.BorderBrushProperty);
                SummaryAssessmentDateValidationLabel.Visibility = System.Windows.Visibility.Hidden;
            }
            else
            {
                SummaryAssessmentDateMonth.BorderBrush = Brushes.Red;
                SummaryAssessmentDateDays.BorderBrush = Brushes.Red;
                SummaryAssessmentDateYear.BorderBrush = Brushes.Red;
                SummaryAssessmentDateValidationLabel.Visibility = System.Windows.Visibility.Visible;
            }
        }
    }
}

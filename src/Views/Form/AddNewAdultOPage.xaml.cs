/*
 * Runs a WPF page where the user enters one new assessment record: demographic and rater details,
 * an assessment date, raw, skipped and guessed item counts for each domain, and an optional test
 * summary with its own date and an FSIQ value. Keystroke handlers refuse characters the validation
 * helper rejects. TextChanged handlers clear numbers outside each domain's range from 0 to its
 * maximum. Most handlers recompute the Save button's enabled state and color through
 * RequiredFieldsFilled. Choosing month, day and year runs RefreshAge, which stores the age in the
 * shared ageYear/ageMonth fields and uses it to lock or unlock employment and test-summary inputs.
 * Saving runs RequiredFieldsFilled, then IsSaveFormValid, then CreateModelFromView, inserts the
 * model through AdministrationFormService and raises AdministrationFormCreatedEvent, with ids and
 * flags shared through Application.Current.Properties.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Win32 = Microsoft.Win32;
using Dravitec.Models;
using Dravitec.Services;
using Dravitec.Helpers;

namespace Dravitec.Views.Form
{
    // page for adding a new Adult form
    public partial class AddNewAdultOPage : Page
    {
        #region Private Variables 
        // set the MAX score allowed for each domain 
        const int COMM_MAX = 75;
        /// <summary>
        /// Each *_MAX constant, with COMM_MAX above, is the upper bound that every TextChanged
        /// handler for one domain passes to DataValidationHelper.IsRangeValid. The same bound
        /// applies to that domain's raw score, skipped count and guessed count, and the lower bound
        /// passed is 0 in every case. For example, a Home Living raw score of 73 exceeds HLSL_MAX
        /// of 72, so the handler shows a message and empties the box.
        /// </summary>
        const int COMMUSE_MAX = 72;
        const int FA_MAX = 72;
        const int HLSL_MAX = 72;
        const int HEALTH_MAX = 60;
        const int LEISURE_MAX = 66;
        const int SELFCARE_MAX = 78;
        const int SELFDIR_MAX = 75;
        const int SOCIAL_MAX = 75;
        /// <summary>
        /// WKMO_MAX bounds the work/motor boxes. Those boxes can only be edited while the
        /// employment choice reads as a part-time or full-time job. Otherwise they hold "N/A" or
        /// empty text, which never reaches the range check.
        /// </summary>
        const int WKMO_MAX = 72;

        /// <summary>
        /// MIN_AGE and MAX_AGE are read only in IsSaveFormValid and compare whole years. An age of
        /// 16 years 0 months or 89 years 11 months passes, while 15 or 90 fails. RefreshAge uses
        /// its own literals, 17 and 75, for the employment questions.
        /// </summary>
        const int MIN_AGE = 16;
        const int MAX_AGE = 89;

        /// <summary>
        /// These label strings are the domain names passed to IsRangeValid by three of the
        /// raw-score checks. The other raw-score checks pass their names inline, and every skipped
        /// or guessed check passes "none" in that position.
        /// </summary>
        const string ACADEMICS_LBL = "Functional Academics";
        const string WKMO_LBL = "Work";
        const string HLSL_LBL = "Home Living";

        /// <summary>
        /// ageYear and ageMonth are written as out arguments by each
        /// AgeCalculationHelper.RefreshAge call in RefreshAge, RequiredFieldsFilled and
        /// IsSaveFormValid. They therefore hold whatever the last call produced. Inside
        /// IsSaveFormValid, when a test option is checked, that can be the summary date's age
        /// rather than the assessment date's.
        /// </summary>
        private int ageYear;
        private int ageMonth;

        // create an AddNewAdultO Page created event 
        public event EventHandler AdministrationFormCreatedEvent;

        #endregion

        #region Form Controls and Events

        // set the hot keys for the page
        private void SetHotKeys()
        {
            // Each gesture gets its own RoutedCommand and CommandBinding, so F1 and Alt+H both run
            // AppHelp_Click and Alt+S runs SaveFormButton_Click. The bindings sit in the page's
            // CommandBindings, so the gestures act on key presses routed through the page, that
            // is, while keyboard focus is inside it.
            try
            {
                var command = new RoutedCommand();
                command.InputGestures.Add(new KeyGesture(Key.F1));
                // AppHelp_Click and SaveFormButton_Click are declared with RoutedEventArgs.
                // ExecutedRoutedEventArgs derives from RoutedEventArgs, so delegate contravariance
                // lets both methods serve as an ExecutedRoutedEventHandler. When a command runs
                // them, the sender is the page that holds the binding, not a Button.
                CommandBindings.Add(new CommandBinding(command, new ExecutedRoutedEventHandler(AppHelp_Click)));

                command = new RoutedCommand();
                command.InputGestures.Add(new KeyGesture(Key.H, ModifierKeys.Alt));
                CommandBindings.Add(new CommandBinding(command, new ExecutedRoutedEventHandler(AppHelp_Click)));

                command = new RoutedCommand();
                command.InputGestures.Add(new KeyGesture(Key.S, ModifierKeys.Alt));
                // Because this path passes the page as sender, the saveClick test in
                // SaveFormButton_Click is false. Whether validation messages appear then depends
                // only on the FormCloseClick flag.
                CommandBindings.Add(new CommandBinding(command, new ExecutedRoutedEventHandler(SaveFormButton_Click)));
            }
            catch (Exception exc) { ExceptionHelper.LogAndThrowException(exc); }
        }

        // create an instance of the AddNewAdultO Page class
        public AddNewAdultOPage()
        {
            // Steps run in a fixed order. Each month combo gets its text before its day list is
            // built, because SetupDayDateControlItems reads the month's SelectedIndex. RefreshAge
            // runs last because it reads all three assessment date combos. Any exception is handed
            // to ExceptionHelper.LogAndThrowException.
            try
            {
                this.InitializeComponent();

                // set the help index for the page
                Application.Current.Properties["HelpIndex"] = ConstantsHelper.GetHelpEnumValue(ConstantsHelper.HelpIndex.AddEditFormAdultO);


                // set the hot keys for the form page
                SetHotKeys();

                // set up the dropdown list for year session date controls
                DateControlHelper.SetupYearDateControlItems(ref AssessmentDateYear, false);
                // initialize session date labels with today's date
                var today = DateTime.Today;
                // Assigning Text to these combos selects the entry with matching text, so today's
                // year, month and day start preselected. The selection handlers then see indexes
                // above 0.
                AssessmentDateYear.Text = today.Year.ToString();

                // set up the dropdown list for Month date controls
                DateControlHelper.SetupMonthDateControlItems(ref AssessmentDateMonth);
                // The month is matched by its full name in the current culture, for example
                // "March". Elsewhere the code treats SelectedIndex as the month number, so index 3
                // must be March and index 0 means no month was chosen.
                AssessmentDateMonth.Text = today.ToString("MMMM");

                // set up the dropdown list for day date controls
                DateControlHelper.SetupDayDateControlItems(ref AssessmentDateDays, AssessmentDateMonth.SelectedIndex);
                // The day text is unpadded, for example "7" rather than "07". It must match an
                // entry in the day list just built for the selected month.
                AssessmentDateDays.Text = today.Day.ToString();

                // Both start enabled because all three parts have values.
                // EnableAssessmentDateFields later recomputes these flags from the selections.
                AssessmentDateDays.IsEnabled = true;
                AssessmentDateYear.IsEnabled = true;

                // initialize the Summary session date Year
                DateControlHelper.SetupYearDateControlItems(ref SummaryAssessmentDateYear, false);
                // The summary date controls get their own item lists but copy the assessment
                // date's text, so both dates start on the same day. After that they are edited
                // independently.
                SummaryAssessmentDateYear.Text = AssessmentDateYear.Text;

                // initialize the Summary session date Month
                DateControlHelper.SetupMonthDateControlItems(ref SummaryAssessmentDateMonth);
                SummaryAssessmentDateMonth.Text = AssessmentDateMonth.Text;

                // set up the dropdown list for day date controls
                DateControlHelper.SetupDayDateControlItems(ref SummaryAssessmentDateDays, SummaryAssessmentDateMonth.SelectedIndex);
                // initialize session date labels with today's date
                SummaryAssessmentDateDays.Text = AssessmentDateDays.Text;
                // These are enabled here unconditionally. While no test option is checked, the
                // summary selection handlers skip their work, so any change made there goes
                // unchecked until an option is checked.
                SummaryAssessmentDateDays.IsEnabled = true;
                SummaryAssessmentDateYear.IsEnabled = true;

                // set the focus on the Title text box
                TitleTextBox.Focus();
                // ClearValue drops any local border brush, so the first-name box starts with its
                // styled default border instead of a red or black one set earlier.
                FirstNameTextBox.ClearValue(Control.BorderBrushProperty);
                // compute and disply the client age
                RefreshAge();
            }
            catch (Exception exc)
            {
                ExceptionHelper.LogAndThrowException(exc);
            }
        }

        // raise the form created event
        protected void OnAdministrationFormCreatedEvent()
        {
            // Raised only from SaveFormButton_Click, after InsertAdministrationForm has returned.
            // The null test skips raising when no handler has subscribed.
            try
            {
                if (AdministrationFormCreatedEvent != null)
                    AdministrationFormCreatedEvent(this, EventArgs.Empty);
            }
            catch (Exception exc) { ExceptionHelper.LogAndThrowException(exc);}
        }

        #endregion Form Controls

        #region Calculations and Window Events

        // compute the client's age
        private void RefreshAge()
        {
            // Nothing happens unless month, year and day all have an index above 0, so a partial
            // date leaves the age text and employment state untouched. The month is passed as its
            // index in string form, for example "3", while year and day pass their selected
            // values.
            try
            {
                if ((AssessmentDateMonth.SelectedIndex > 0) && (AssessmentDateYear.SelectedIndex > 0) && (AssessmentDateDays.SelectedIndex > 0))
                {
                    var assessMonth = AssessmentDateMonth.SelectedIndex.ToString();
                    var assessYear = AssessmentDateYear.SelectedValue.ToString();
                    var assessDays = AssessmentDateDays.SelectedValue.ToString();

                    // The helper fills ageYear and ageMonth and returns whether the date was
                    // accepted. Its final flag is false here, while RequiredFieldsFilled passes
                    // true.
                    var isValid = AgeCalculationHelper.RefreshAge(assessMonth, assessYear, assessDays, out ageYear, out ageMonth, false);

                    // also validate the age/dob/assessmentdate
                    if (isValid)
                    {
                        // validateAgeDate runs only when the first check passed, so isValid ends
                        // true only when both helpers accept the date. The age text below is shown
                        // either way, from whatever the out values hold.
                        isValid = AgeCalculationHelper.validateAgeDate(assessDays, assessYear, assessMonth, false);
                    }

                    // display the age
                    ClientAge.Text = AgeCalculationHelper.GetAgeText(ageYear, ageMonth);

                    // A false value paints the three assessment combos red and shows the
                    // assessment date validation label. A true value clears both.
                    SetAssessmentDateValidState(isValid);

                    // if client is too old or too young to be eligible for Adult O, disable the employment questions
                    if (ageYear >= 75 || ageYear < 17)
                    {
                        // Resetting to index 0 and then calling the lost-focus handler directly
                        // applies the dependent rules at once. Unless item 0 reads as a part-time
                        // or full-time job, the work/motor boxes become "N/A" and locked. For
                        // example, ageYear 80 or 16 takes this branch, and 17 through 74 take the
                        // else branch.
                        EmploymentStatusComboBox.IsEnabled = false;
                        EmploymentStatusComboBox.SelectedIndex = 0;
                        EmploymentStatusComboBox_LostFocus(EmploymentStatusComboBox, null);
                    }
                    else
                    {
                        EmploymentStatusComboBox.IsEnabled = true;
                        // Calling the handler here brings the work/motor boxes and the description
                        // box in line with the current employment choice. Re-enabling the combo
                        // alone would not update them.
                        EmploymentStatusComboBox_LostFocus(EmploymentStatusComboBox, null);
                    }

                    // if age's out of range, revert to None
                    bool ageChanged = false;
                    // The helper receives the four summary radio buttons by ref and reports
                    // through ageChanged whether it altered the test choice for this age.
                    FormValidationHelper.ValidateSummaryStatementTest(ageYear, ageMonth, ref SummaryStmtNone, ref SummaryStmtWPPSI4, ref SummaryStmtWISC5, ref SummaryStmtWAIS4, out ageChanged);
                    // When ageChanged is true, the None handler runs with null arguments, which it
                    // never reads. It locks the option group, clears FSIQ and recomputes Save.
                    if (ageChanged)
                    {
                        SummaryStmtNone_Click(null, null);
                    }
                }
            }
            catch (Exception exc) { ExceptionHelper.LogAndThrowException(exc);}
        }

        // Invalidate the client's age
        private void InvalidateAge()
        {
            try
            {
                // Only the displayed text is reset. ageYear and ageMonth keep their last values
                // until the next age computation overwrites them.
                ClientAge.Text = "0 years 0 months";
            }
            catch (Exception exc) { ExceptionHelper.LogAndThrowException(exc);}
        }

        #endregion Calculations and Window Events

        #region Create and Save new Form

        // create a new adaptive behavior form model from the settings
        public AdministrationFormModel CreateModelFromView()
        {
            // Copies every input into a new AdministrationFormModel. Any exception, such as an
            // impossible date, is logged and makes the result null, and SaveFormButton_Click
            // treats null as a failed save. Numeric fields are assigned only when their text
            // parses as an int, so empty, "N/A" or overflowing text leaves the model's default.
            AdministrationFormModel model = null;
            try
            {
                model = new AdministrationFormModel();
                // Convert.ToInt32 returns 0 for a null object, so a missing AdministrationID entry
                // gives 0. A missing FormID entry makes ToString throw, and the method then
                // returns null.
                model.AdministrationID = Convert.ToInt32(Application.Current.Properties["AdministrationID"]);
                model.FormID = Application.Current.Properties["FormID"].ToString();

                // Demographic Information
                model.Title = TitleTextBox.Text;
                // The month comes from SelectedIndex, so the combo's item at index N must be month
                // N. If the day does not exist in that month and year, for example day 31 with
                // month index 4, the DateTime constructor throws ArgumentOutOfRangeException and
                // the model becomes null.
                model.AssessmentDate = new DateTime(Convert.ToInt32(AssessmentDateYear.Text), AssessmentDateMonth.SelectedIndex, Convert.ToInt32(AssessmentDateDays.Text));

                // intVal is reused for every parse. TryParse sets it to 0 on failure, but a failed
                // parse never reaches the assignment, so a value from one box cannot end up in
                // another field.
                int intVal;
                if (int.TryParse(EducationInYearsTextBox.Text, out intVal))
                    model.EducationInYears = intVal;

                model.Occupation = OccupationTextBox.Text;
                model.EmploymentStatus = EmploymentStatusComboBox.Text;
                model.EmploymentStatusDescription = EmploymentStatusDescribeTextBox.Text;
                // IsChecked is a nullable bool and is copied directly, so the model mirrors the
                // box's state, including null.
                model.AnyDisablingConditions = AnyDisablingConditionsCheckBox.IsChecked;
                model.AnyDisablingConditionsDescription = AnyDisablingConditionsDescriptionTextBox.Text;

                // Respondent Information
                model.RaterFirstName = FirstNameTextBox.Text;
                model.RaterLastName = LastNameTextBox.Text;
                // Rater age is parsed the same way. Its keystroke filter refuses rejected
                // characters, so text reaching this point is usually numeric or empty.
                if (int.TryParse(RaterAgeTextBox.Text, out intVal))
                    model.RaterAge = intVal;

                model.RaterOccupation = RaterOccupationTextBox.Text;
                model.RelationshipToClient = RelationshipToTheIndividualComboBox.Text;
                model.RelationshipToClientDescription = RelationshipToTheIndividualDescriptionTextBox.Text;

                // Adult O Domain Scores

                if (int.TryParse(CommunicationRawScoreTextBox.Text, out intVal))
                    model.CommunicationRawScore = intVal;

                // Skipped and guessed counts follow the same parse-then-assign pattern as the raw
                // score. A box that a TextChanged handler emptied for being out of range arrives
                // here as empty text and leaves the field unset.
                if (int.TryParse(CommunicationNumberOfSkippedItemsTextBox.Text, out intVal))
                    model.CommunicationNumberOfSkippedItems = intVal;

                if (int.TryParse(CommunicationNumberOfGuessedItemsTextBox.Text, out intVal))
                    model.CommunicationNumberOfGuessedItems = intVal;

                if (int.TryParse(CommunityUseRawScoreTextBox.Text, out intVal))
                    model.CommunityUseRawScore = intVal;

                if (int.TryParse(CommunityUseNumberOfSkippedItemsTextBox.Text, out intVal))
                    model.CommunityUseNumberOfSkippedItems = intVal;

                if (int.TryParse(CommunityUseNumberOfGuessedItemsTextBox.Text, out intVal))
                    model.CommunityUseNumberOfGuessedItems = intVal;

                if (int.TryParse(FunctionalAcademicsRawScoreTextBox.Text, out intVal))
                    model.FunctionalAcademicsRawScore = intVal;

                if (int.TryParse(FunctionalAcademicsNumberOfSkippedItemsTextBox.Text, out intVal))
                    model.FunctionalAcademicsNumberOfSkippedItems = intVal;

                if (int.TryParse(FunctionalAcademicsNumberOfGuessedItemsTextBox.Text, out intVal))
                    model.FunctionalAcademicsNumberOfGuessedItems = intVal;

                if (int.TryParse(HomeLivingRawScoreTextBox.Text, out intVal))
                    model.HomeLivingRawScore = intVal;

                if (int.TryParse(HomeLivingNumberOfSkippedItemsTextBox.Text, out intVal))
                    model.HomeLivingNumberOfSkippedItems = intVal;

                if (int.TryParse(HomeLivingNumberOfGuessedItemsTextBox.Text, out intVal))
                    model.HomeLivingNumberOfGuessedItems = intVal;

                if (int.TryParse(HealthAndSafetyRawScoreTextBox.Text, out intVal))
                    model.HealthAndSafetyRawScore = intVal;

                if (int.TryParse(HealthAndSafetyNumberOfSkippedItemsTextBox.Text, out intVal))
                    model.HealthAndSafetyNumberOfSkippedItems = intVal;

                if (int.TryParse(HealthAndSafetyNumberOfGuessedItemsTextBox.Text, out intVal))
                    model.HealthAndSafetyNumberOfGuessedItems = intVal;

                if (int.TryParse(LeisureRawScoreTextBox.Text, out intVal))
                    model.LeisureRawScore = intVal;

                if (int.TryParse(LeisureNumberOfSkippedItemsTextBox.Text, out intVal))
                    model.LeisureNumberOfSkippedItems = intVal;

                if (int.TryParse(LeisureNumberOfGuessedItemsTextBox.Text, out intVal))
                    model.LeisureNumberOfGuessedItems = intVal;

                if (int.TryParse(SelfCareRawScoreTextBox.Text, out intVal))
                    model.SelfCareRawScore = intVal;

                if (int.TryParse(SelfCareNumberOfSkippedItemsTextBox.Text, out intVal))
                    model.SelfCareNumberOfSkippedItems = intVal;

                if (int.TryParse(SelfCareNumberOfGuessedItemsTextBox.Text, out intVal))
                    model.SelfCareNumberOfGuessedItems = intVal;

                if (int.TryParse(SelfDirectionRawScoreTextBox.Text, out intVal))
                    model.SelfDirectionRawScore = intVal;

                if (int.TryParse(SelfDirectionNumberOfSkippedItemsTextBox.Text, out intVal))
                    model.SelfDirectionNumberOfSkippedItems = intVal;

                if (int.TryParse(SelfDirectionNumberOfGuessedItemsTextBox.Text, out intVal))
                    model.SelfDirectionNumberOfGuessedItems = intVal;

                if (int.TryParse(SocialRawScoreTextBox.Text, out intVal))
                    model.SocialRawScore = intVal;

                if (int.TryParse(SocialNumberOfSkippedItemsTextBox.Text, out intVal))
                    model.SocialNumberOfSkippedItems = intVal;

                if (int.TryParse(SocialNumberOfGuessedItemsTextBox.Text, out intVal))
                    model.SocialNumberOfGuessedItems = intVal;

                // The work/motor boxes map to the model's Motor* properties. While employment is
                // not a part-time or full-time job, the raw box reads "N/A", which fails TryParse,
                // so MotorRawScore keeps its default.
                if (int.TryParse(WorkMotorRawScoreTextBox.Text, out intVal))
                    model.MotorRawScore = intVal;

                if (int.TryParse(WorkMotorNumberOfSkippedItemsTextBox.Text, out intVal))
                    model.MotorNumberOfSkippedItems = intVal;

                if (int.TryParse(WorkMotorNumberOfGuessedItemsTextBox.Text, out intVal))
                    model.MotorNumberOfGuessedItems = intVal;

                // If neither button is checked, ConfidenceInterval keeps the model's default. The
                // 95 branch is reached only when 90 is not checked.
                if (ConfidenceInterval90.IsChecked == true)
                    model.ConfidenceInterval = 90;
                else if (ConfidenceInterval95.IsChecked == true)
                    model.ConfidenceInterval = 95;

                // The saved value is the radio button's Tag converted to text, not its caption, so
                // editing a Tag changes what is stored.
                if (ComparisonGroupGACMeanRadioButton.IsChecked == true)
                    model.ComparisonGroup = ComparisonGroupGACMeanRadioButton.Tag.ToString();
                else if (ComparisonGroupDomainMeansRadioButton.IsChecked == true)
                    model.ComparisonGroup = ComparisonGroupDomainMeansRadioButton.Tag.ToString();

                model.ReasonForReferral = ReasonForReferralTextBox.Text;
                // The summary date is built whether or not a test option is checked. Its three
                // combos must therefore still form a valid date, or the whole model becomes null
                // and the save fails.
                model.SummaryAssessmentDate = new DateTime(Convert.ToInt32(SummaryAssessmentDateYear.Text), SummaryAssessmentDateMonth.SelectedIndex, Convert.ToInt32(SummaryAssessmentDateDays.Text));
                // FSIQ is stored only inside this branch, so with "None" any FSIQ text is ignored.
                // The chain below checks the options in a fixed order and stops at the first one
                // checked.
                if (SummaryStmtWPPSI4.IsChecked == true || SummaryStmtWISC5.IsChecked == true || SummaryStmtWAIS4.IsChecked == true)
                {
                    if (SummaryStmtWPPSI4.IsChecked == true)
                        model.AdditionalSummary = "WPPSI-IV";
                    else if (SummaryStmtWISC5.IsChecked == true)
                        model.AdditionalSummary = "WISC-V";
                    else if (SummaryStmtWAIS4.IsChecked == true)
                        model.AdditionalSummary = "WAIS-IV";

                    if (int.TryParse(FSIQText.Text, out intVal))
                        model.FSIQ = intVal;
                }
                else
                    model.AdditionalSummary = "None";
            }
            catch (Exception exc)
            {
                // Only the message text is logged here. The caller reports the failure to the user
                // after it sees null.
                ExceptionHelper.LogException(exc.Message);
                model = null;
            }
            return model;
        }

        // save the form
        public void SaveFormButton_Click(object sender, RoutedEventArgs e)
        {
            // change cursor to wait cursor
            var cursor = Cursor;
            // The previous cursor is saved so it can be restored after the try/catch, whatever the
            // outcome.
            Cursor = Cursors.Wait;
            try
            {
                // FormCloseClick is a shared flag kept in Application.Current.Properties, and a
                // missing entry counts as false. Every attempt clears the flag again at the end of
                // this method.
                var formCloseClick = Application.Current.Properties["FormCloseClick"] != null && Convert.ToBoolean(Application.Current.Properties["FormCloseClick"]);

                // Only a Button named SaveButton counts as a save click, and the Alt+S command
                // passes the page, so that path yields false. Together with formCloseClick this
                // decides whether IsSaveFormValid shows its message box. For example, Alt+S
                // without the close flag validates silently.
                var saveClick = sender.GetType() == typeof(Button) && ((Button)sender).Name == "SaveButton";

                // RequiredFieldsFilled(true) marks empty or invalid required fields in red as a
                // side effect and passes the save flag on to the date validation. A false result
                // shows the generic required-fields message, and nothing is saved.
                bool isFound = RequiredFieldsFilled(true);

                if (isFound)
                {
                    // IsSaveFormValid adds the checks RequiredFieldsFilled does not make: the age
                    // must fall between MIN_AGE and MAX_AGE, and the summary date and FSIQ value
                    // must pass.
                    if (IsSaveFormValid((formCloseClick || saveClick)))
                    {
                        // A null model means CreateModelFromView caught an error. Throwing here
                        // sends control to the catch below, so the user sees the save-failed
                        // warning and nothing is inserted.
                        var formModel = CreateModelFromView();
                        if (formModel == null)
                            throw new Exception();

                        var service = new AdministrationFormService();

                        // call the service to insert the form
                        service.InsertAdministrationForm(formModel);
                        // SavedNewForm is set only once InsertAdministrationForm has returned
                        // without throwing.
                        Application.Current.Properties["SavedNewForm"] = true;

                        // if this click was a form close click, raise close form event
                        if (e != null)
                            OnAdministrationFormCreatedEvent();
                    }
                }
                else
                {
                    // Reached only when a required field is empty or a date failed. The fields at
                    // fault were already marked in red by RequiredFieldsFilled.
                    FormValidationHelper.ShowRequiredValidationErrorMessage();
                }
            }
            catch (Exception exc) { ExceptionHelper.LogAndShowException(exc, ExceptionHelper.ExceptionClass.Invalid, null, "Error occurred while saving form, please retry.", MessageBoxButton.OK, MessageBoxImage.Warning); }

            // The flag reset and the cursor restore sit after the catch block. They therefore also
            // run when the save failed, once the error report returns.
            Application.Current.Properties["FormCloseClick"] = false;
            // reset cursor
            Cursor = cursor;
        }

        #endregion Create and Save new Form

        #region Required UI Fields

        ///////////////////// Form Controls
        
        // bring up help if F1 key clicked
        private void AppHelp_Click(object sender, RoutedEventArgs e)
        {
            // Both F1 and Alt+H reach this method through the bindings made in SetHotKeys. The
            // page's help index was stored in Application.Current.Properties by the constructor.
            ConstantsHelper.AppHelpClicked(0);
        }

        // refresh client age
        private void AssessmentDate_GotFocus(object sender, RoutedEventArgs e)
        {
            try
            {
                // Only recomputes which date combos are enabled. The age itself is recomputed by
                // the selection handlers.
                EnableAssessmentDateFields();
            }
            catch (Exception exc)
            {
                ExceptionHelper.LogAndShowException(exc, ExceptionHelper.ExceptionClass.Invalid, null, "Invalid age", MessageBoxButton.OK, MessageBoxImage.Warning);
            }
        }

        private void AssessmentDate_LostFocus(object sender, RoutedEventArgs e)
        {
            try
            {
                // Both shared message flags go back to false each time a date control loses focus.
                // An exception here is only logged, with no dialog.
                Application.Current.Properties["ShowFormInvalidAssessDateDobMsg"] = false;
                Application.Current.Properties["ShowFormInvalidAssessDateMsg"] = false;
            }
            catch (Exception exc)
            {
                ExceptionHelper.LogException(exc.Message);
            }
        }

        /// <summary>
        /// Select an option from the Month dropdown to set session start date time
        /// </summary>
        private void AssessmentDateMonth_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                // This handler can fire while the page is still being built, before the day combo
                // field is assigned. The null test skips the whole update in that case.
                if (AssessmentDateDays != null)
                {
                    // refesh the days because February can have 28 or 29 days
                    int dayIndex = AssessmentDateDays.SelectedIndex;
                    // Clearing and rebuilding the day list changes its length for the new month,
                    // and the old day index is restored only if it still fits. For example, index
                    // 31 against a rebuilt list of 30 items fails the 31 >= 30 test and falls back
                    // to 0. Setting that index raises the day handler, which then disables Save
                    // and shows the zero age.
                    AssessmentDateDays.Items.Clear();
                    DateControlHelper.SetupDayDateControlItems(ref AssessmentDateDays, AssessmentDateMonth.SelectedIndex);
                    AssessmentDateDays.SelectedIndex = dayIndex >= AssessmentDateDays.Items.Count ? 0 : dayIndex;

                    // The age is recomputed only for a full date. Clearing the month shows the
                    // zero age, while a missing day or year leaves the age text to the day and
                    // year handlers.
                    if (AssessmentDateYear.SelectedIndex > 0 && AssessmentDateMonth.SelectedIndex > 0 && AssessmentDateDays.SelectedIndex > 0)
                        RefreshAge();
                    else if (AssessmentDateMonth.SelectedIndex < 1)
                        InvalidateAge();

                    // update the save button color
                    SaveButton.Foreground = SaveButton.IsEnabled ? System.Windows.Media.Brushes.White : System.Windows.Media.Brushes.Gray;

                    // The month handler only repaints Save from its current enabled state. The day
                    // handler raised by the rebuild above has already recomputed that state.
                    // Enabling the fields runs after the rebuild, so the lock state reflects the
                    // restored day index.
                    EnableAssessmentDateFields();
                }
            }
            catch (Exception exc)
            {
                ExceptionHelper.LogAndShowException(exc, ExceptionHelper.ExceptionClass.Invalid, null, "Invalid age", MessageBoxButton.OK, MessageBoxImage.Warning);
            }
        }

        /// <summary>
        /// Select an option from the Days dropdown to set session start date time
        /// </summary>
        private void AssessmentDateDays_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                // The year is unlocked first, and EnableAssessmentDateFields below then recomputes
                // it, leaving it enabled only when a day above index 0 is chosen.
                AssessmentDateYear.IsEnabled = true;

                // A full date recomputes the age. A day index below 1, which includes -1 while the
                // list is cleared during a month change, disables Save and shows the zero age.
                // RequiredFieldsFilled below then decides Save's final state.
                if (AssessmentDateYear.SelectedIndex > 0 && AssessmentDateMonth.SelectedIndex > 0 && AssessmentDateDays.SelectedIndex > 0)
                    RefreshAge();
                else if (AssessmentDateDays.SelectedIndex < 1)
                {
                    SaveButton.IsEnabled = false;
                    InvalidateAge();
                }

                // enable the save button
                SaveButton.IsEnabled = RequiredFieldsFilled(false);
                SaveButton.Foreground = SaveButton.IsEnabled ? System.Windows.Media.Brushes.White : System.Windows.Media.Brushes.Gray;

                EnableAssessmentDateFields();
            }
            catch (Exception exc)
            {
                ExceptionHelper.LogAndShowException(exc, ExceptionHelper.ExceptionClass.Invalid, null, "Invalid age", MessageBoxButton.OK, MessageBoxImage.Warning);
            }
        }

        /// <summary>
        /// Enable the Day and Year dropdowns of the assessment date
        /// </summary>
        private void EnableAssessmentDateFields()
        {
            try
            {
                // The date is entered month first, then day, then year: the day combo unlocks only
                // once a month is chosen, and the year only once a day is chosen. For example,
                // with a month chosen and the day at index 0, the day is enabled and the year is
                // locked.
                AssessmentDateDays.IsEnabled = AssessmentDateMonth.SelectedIndex > 0;
                AssessmentDateYear.IsEnabled = AssessmentDateDays.SelectedIndex > 0;
            }
            catch (Exception exc)
            {
                ExceptionHelper.LogAndShowException(exc, ExceptionHelper.ExceptionClass.Invalid, null, "Invalid age", MessageBoxButton.OK, MessageBoxImage.Warning);
            }
        }

        /// <summary>
        /// Select an option from the Year dropdown to set session start date time
        /// </summary>
        private void AssessmentDateYear_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                // Mirrors the day handler. A full date recomputes the age, no year shows the zero
                // age, and Save follows RequiredFieldsFilled.
                if (AssessmentDateYear.SelectedIndex > 0 && AssessmentDateMonth.SelectedIndex > 0 && AssessmentDateDays.SelectedIndex > 0)
                    RefreshAge();
                else if (AssessmentDateYear.SelectedIndex < 1)
                    InvalidateAge();

                // enable the save button
                SaveButton.IsEnabled = RequiredFieldsFilled(false);
                SaveButton.Foreground = SaveButton.IsEnabled ? System.Windows.Media.Brushes.White : System.Windows.Media.Brushes.Gray;

                EnableAssessmentDateFields();
            }
            catch (Exception exc)
            {
                ExceptionHelper.LogAndShowException(exc, ExceptionHelper.ExceptionClass.Invalid, null, "Invalid age", MessageBoxButton.OK, MessageBoxImage.Warning);
            }
        }

        /// <summary>
        /// Validate the title text box
        /// </summary>
        private void TitleTextBox_LostFocus(object sender, RoutedEventArgs e)
        {
            // Losing focus and typing both go through TitleValidate, so both paths give the same
            // Save state and border.
            TitleValidate();
        }

        /// <summary>
        /// Validate the title text box
        /// </summary>
        private void TitleTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            TitleValidate();
        }

        /// <summary>
        /// Validate the title text box
        /// </summary>
        private void TitleValidate()
        {
            // An empty or whitespace-only title disables Save directly without running the full
            // check. Otherwise RequiredFieldsFilled decides, and as a side effect it also re-marks
            // the other required fields.
            try
            {
                // disable the save button
                if (string.IsNullOrEmpty(TitleTextBox.Text.Trim()))
                {
                    TitleTextBox.BorderBrush = System.Windows.Media.Brushes.Red;
                    SaveButton.IsEnabled = false;
                }
                else
                {
                    // enable the save button
                    SaveButton.IsEnabled = RequiredFieldsFilled(false);
                }

                SaveButton.Foreground = SaveButton.IsEnabled ? System.Windows.Media.Brushes.White : System.Windows.Media.Brushes.Gray;
            }
            catch (Exception exc) { ExceptionHelper.LogException(exc.Message + "-inputting text"); }
        }
        
        // clear the red border on the Title textbox upon entry
        private void TitleTextBox_GotFocus(object sender, RoutedEventArgs e)
        {
            try
            {
                // Entering the box sets a black local border. The next empty check replaces it
                // with red, and a non-empty RequiredFieldsFilled pass clears it back to the styled
                // default.
                TitleTextBox.BorderBrush = System.Windows.Media.Brushes.Black;
            }
            catch (Exception exc) { ExceptionHelper.LogException(exc.Message + "-inputting text"); }
        }

        /// <summary>
        /// Check that all required fields are filled in and also check if the save form date is valid
        /// </summary>
        public bool RequiredFieldsFilled(bool isSaveClick = false)
        {
            // Every check runs even after an earlier one fails, so all offending fields are marked
            // in one pass. The result is true only if none failed. Any exception is logged and
            // yields false, for example a null SelectedValue when no year or day is selected.
            bool isFilled = true;
            try
            {
                if (string.IsNullOrEmpty(TitleTextBox.Text.Trim()))
                {
                    TitleTextBox.BorderBrush = System.Windows.Media.Brushes.Red;
                    isFilled = false;
                }
                else
                {
                    TitleTextBox.ClearValue(Control.BorderBrushProperty);
                }

                if (string.IsNullOrEmpty(FirstNameTextBox.Text.Trim()))
                {
                    FirstNameTextBox.BorderBrush = System.Windows.Media.Brushes.Red;
                    isFilled = false;
                }
                else
                {
                    FirstNameTextBox.ClearValue(Control.BorderBrushProperty);
                }
                
                // The three date parts are read before the index guard below, so an empty
                // selection throws here and ends in the catch rather than the else branch.
                var assessMonth = AssessmentDateMonth.SelectedIndex.ToString();
                var assessYear = AssessmentDateYear.SelectedValue.ToString();
                var assessDays = AssessmentDateDays.SelectedValue.ToString();
                
                // dateChecked records that the assessment date already failed. The summary check
                // then receives a false flag even on a save click, so isSaveClick reaches
                // validateAgeDate for at most one of the two dates. For example, with isSaveClick
                // true and a bad assessment date, the summary check is passed false.
                var dateChecked = false;
                // validate the date 
                if (AssessmentDateYear.SelectedIndex > 0 && AssessmentDateMonth.SelectedIndex > 0 && AssessmentDateDays.SelectedIndex > 0
                    && AgeCalculationHelper.RefreshAge(assessMonth, assessYear, assessDays, out ageYear, out ageMonth, true) && AgeCalculationHelper.validateAgeDate(assessDays, assessYear, assessMonth, isSaveClick))
                {
                    // This branch needs all three indexes above 0 and both helpers to succeed. The
                    // && chain stops at the first failure, so validateAgeDate is skipped when
                    // RefreshAge fails. The RefreshAge call here also overwrites ageYear and
                    // ageMonth, this time with a final flag of true.
                    SetAssessmentDateValidState(true);
                }
                else
                {
                    SetAssessmentDateValidState(false);
                    isFilled = false;
                    dateChecked = true;
                }

                // The summary date and FSIQ are required only when one of the three test options
                // is checked. IsChecked.Value throws on a null state, and the catch turns that
                // into false.
                if (SummaryStmtWAIS4.IsChecked.Value || SummaryStmtWISC5.IsChecked.Value || SummaryStmtWPPSI4.IsChecked.Value)
                {
                    // Unlike the assessment date, the summary month is passed as the item's
                    // displayed text rather than its index, and only validateAgeDate is called for
                    // it.
                    assessMonth = ((ComboBoxItem)SummaryAssessmentDateMonth.SelectedItem).Content.ToString();
                    assessYear = SummaryAssessmentDateYear.SelectedValue.ToString();
                    assessDays = SummaryAssessmentDateDays.SelectedValue.ToString();

                    // validate the date 
                    if (SummaryAssessmentDateYear.SelectedIndex <= 0 || SummaryAssessmentDateMonth.SelectedIndex <= 0 || SummaryAssessmentDateDays.SelectedIndex <= 0 ||
                        !AgeCalculationHelper.validateAgeDate(assessDays, assessYear, assessMonth, isSaveClick && !dateChecked))
                    {
                        SetSummaryAssessmentDateValidState(false);
                        isFilled = false;
                    }
                    else
                    {
                        SetSummaryAssessmentDateValidState(true);
                    }

                    // FSIQ is only checked for presence here. FSIQValidate, through
                    // FSIQValidationHelper, applies the rules on its value.
                    if (string.IsNullOrEmpty(FSIQText.Text.Trim()))
                    {
                        FSIQValidationLabel.Visibility = Visibility.Visible;
                        FSIQText.BorderBrush = System.Windows.Media.Brushes.Red;
                        isFilled = false;
                    }
                    else
                    {
                        FSIQValidationLabel.Visibility = Visibility.Hidden;
                        FSIQText.ClearValue(Control.BorderBrushProperty);
                    }
                }
            }
            catch (Exception exc)
            {
                ExceptionHelper.LogException(exc.Message);
                isFilled = false;
            }

            return isFilled;
        }

        /// <summary>
        /// Check that all fields have valid values
        /// </summary>
        public bool IsSaveFormValid(bool showMsg = true)
        {
            // Collects the names of failing sections into msg and, when showMsg is true, shows
            // them together through FormValidationHelper.ShowValidationMsg. Red marks and labels
            // are set either way. For example, a bad assessment date plus a bad FSIQ gives
            // "Assessment Date, FSIQ".
            bool isValid = true;
            try
            {
                string msg = string.Empty;
                var invalidAge = false;
                var invalidDate = false;
                var invalidSummaryDate = false;

                // validate the date 
                var assessMonth = AssessmentDateMonth.SelectedIndex.ToString();
                // If nothing is selected, these reads throw. The catch logs the error and returns
                // false without showing any message.
                var assessYear = AssessmentDateYear.SelectedValue.ToString();
                var assessDays = AssessmentDateDays.SelectedValue.ToString();

                // No index guard precedes these calls, so the helpers' results alone decide. The
                // age range is tested only when both helpers succeed.
                if (AgeCalculationHelper.RefreshAge(assessMonth, assessYear, assessDays, out ageYear, out ageMonth, false)
                    && AgeCalculationHelper.validateAgeDate(assessDays, assessYear, assessMonth, false))
                {
                    // For example, ageYear 16 passes even at 16 years 0 months and 89 passes at 89
                    // years 11 months, while 15 or 90 fails.
                    if (ageYear < MIN_AGE || ageYear > MAX_AGE)
                        invalidAge = true;
                }
                else
                {
                    invalidDate = true;
                }
                
                // An out-of-range age and an unreadable date add the same "Assessment Date" entry.
                // The two flags are passed to ShowValidationMsg separately.
                if (invalidAge || invalidDate)
                {
                    SetAssessmentDateValidState(false);
                    // The separator is added only when msg already holds text, so a single failure
                    // gets no leading comma.
                    msg += string.IsNullOrEmpty(msg) ? string.Empty : ", ";
                    msg += "Assessment Date";
                    isValid = false;
                }

                // These stay null when no test option is checked and are passed to
                // ShowValidationMsg that way.
                string summaryAssessMonth = null;
                string summaryAssessYear = null;
                string summaryAssessDays = null;
                if (SummaryStmtWAIS4.IsChecked.Value || SummaryStmtWISC5.IsChecked.Value || SummaryStmtWPPSI4.IsChecked.Value)
                {
                    summaryAssessMonth = SummaryAssessmentDateMonth.SelectedIndex.ToString();
                    summaryAssessYear = SummaryAssessmentDateYear.SelectedValue.ToString();
                    summaryAssessDays = SummaryAssessmentDateDays.SelectedValue.ToString();

                    // These calls write the summary date's age into ageYear and ageMonth,
                    // replacing the values computed above for the assessment date.
                    if (!AgeCalculationHelper.RefreshAge(summaryAssessMonth, summaryAssessYear, summaryAssessDays, out ageYear, out ageMonth, false)
                    || !AgeCalculationHelper.validateAgeDate(summaryAssessDays, summaryAssessYear, summaryAssessMonth, false))
                    {
                        invalidSummaryDate = true;
                        SummaryAssessmentDateValidationLabel.Visibility = Visibility.Visible;
                        msg += string.IsNullOrEmpty(msg) ? string.Empty : ", ";
                        msg += "Summary AssessmentXDate";
                        isValid = false;
                    }
                    // Besides returning a result, FSIQValidate clears an invalid FSIQ text and
                    // recomputes Save.
                    if (!FSIQValidate(false))
                    {
                        FSIQValidationLabel.Visibility = Visibility.Visible;
                        msg += string.IsNullOrEmpty(msg) ? string.Empty : ", ";
                        msg += "FSIQ";
                        isValid = false;
                    }
                }

                if (!isValid)
                {
                    // ShowValidationMsg also receives the assessment date parts when only the
                    // summary date or FSIQ failed.
                    if (showMsg)
                        FormValidationHelper.ShowValidationMsg(msg, invalidAge, invalidDate, assessMonth, assessDays, assessYear, invalidSummaryDate, summaryAssessMonth, summaryAssessDays, summaryAssessYear);
                }
            }
            catch (Exception exc) { ExceptionHelper.LogException(exc.Message + "-Invalid form error"); isValid = false; }

            return isValid;
        }

        /// <summary>
        /// Select the AddtionalDisablingCondition checkbox to unlock the AnyDisablingConditionsDescriptionTextBox
        /// </summary>
        private void AnyDisablingConditionsCheckBox_Changed(object sender, RoutedEventArgs e)
        {
            try
            {
                // The description box follows the check state and is emptied on every change, so
                // unchecking discards the text and re-checking starts blank. An indeterminate
                // state would make .Value throw, and the catch only logs it.
                var cb = (CheckBox)sender;
                AnyDisablingConditionsDescriptionTextBox.IsEnabled = cb.IsChecked.Value;
                AnyDisablingConditionsDescriptionTextBox.Text = string.Empty;
            }
            catch (Exception exc) { ExceptionHelper.LogException(exc.Message + "-inputting disab cond"); }
        }

        /// <summary>
        /// If a descriptor option for employment is selected then unlock the EmploymentStatusDecribeTextBox
        /// If employed full time OR part time, then make the worker motor score fields active,
        /// otherwise clear and lock (these 3 textboxes are locked initially until if the dropdown selection changes state.
        /// </summary>
        private void EmploymentStatusComboBox_LostFocus(object sender, RoutedEventArgs e)
        {
            try
            {
                // Runs on lost focus and is also called directly from RefreshAge. The casts expect
                // a ComboBox sender and a ComboBoxItem selection. With nothing selected, cbi is
                // null, the Content access throws, and the catch only logs it.
                var cb = (ComboBox)sender;
                EmploymentStatusDescribeTextBox.IsEnabled = cb.SelectedIndex > 1;

                ComboBoxItem cbi = (ComboBoxItem)cb.SelectedItem;
                // Jobs are recognized by exact item text, so renaming "Part-time job" or
                // "Full-time job" in the list changes this branch. Choosing a job clears a
                // leftover "N/A" but keeps any real number already typed.
                if (cbi.Content.ToString() == "Part-time job" || cbi.Content.ToString() == "Full-time job")
                {
                    WorkMotorRawScoreTextBox.Text = (WorkMotorRawScoreTextBox.Text == "N/A") ? "" : WorkMotorRawScoreTextBox.Text;
                    WorkMotorRawScoreTextBox.IsEnabled = true;
                    WorkMotorNumberOfSkippedItemsTextBox.IsEnabled = true;
                    WorkMotorNumberOfGuessedItemsTextBox.IsEnabled = true;
                    EmploymentStatusDescribeTextBox.IsEnabled = false;
                    EmploymentStatusDescribeTextBox.Text = "";
                }
                else
                {
                    // "Other" is the one non-job choice that keeps the description box open. Its
                    // existing text is kept.
                    if (cbi.Content.ToString() == "Other")
                        EmploymentStatusDescribeTextBox.IsEnabled = true;
                    else
                    {
                        EmploymentStatusDescribeTextBox.IsEnabled = false;
                        EmploymentStatusDescribeTextBox.Text = "";
                    }

                    // Writing "N/A" raises the raw box's TextChanged handler, but TryParse fails
                    // on it, so no range message appears. The skipped and guessed boxes are
                    // emptied instead.
                    WorkMotorRawScoreTextBox.Text = "N/A";
                    WorkMotorRawScoreTextBox.IsEnabled = false;
                    WorkMotorNumberOfSkippedItemsTextBox.IsEnabled = false;
                    WorkMotorNumberOfSkippedItemsTextBox.Text = "";
                    WorkMotorNumberOfGuessedItemsTextBox.IsEnabled = false;
                    WorkMotorNumberOfGuessedItemsTextBox.Text = "";
                }
            }
            catch (Exception exc) { ExceptionHelper.LogException(exc.Message + "-selecting employment"); }
        }

        /// <summary>
        ///  Validate the GenderComboBox
        /// </summary>
        private void GenderComboBox_LostFocus(object sender, RoutedEventArgs e)
        {
            try
            {
                // show validation message
                GenderValidationLabel.Visibility = EmploymentStatusComboBox.SelectedIndex > 0 ? Visibility.Hidden : Visibility.Visible;
            }
            catch (Exception exc) { ExceptionHelper.LogException(exc.Message + "-selecting gender"); }
        }

        /// <summary>
        /// Check if user inputted for EducationInYearsTextBox is valid (numeric)
        /// </summary>
        private void EducationInYearsTextBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            try
            {
                // e.Text holds only the characters being typed, so each keystroke is judged alone.
                // Setting Handled keeps a rejected character out of the box.
                var service = new AdministrationFormService();
                // validate the input before data has been entered.
                if (!(DataValidationHelper.IsTextAllowed(e.Text)))
                {
                    MessageBox.Show("Education in Years must be numeric", "Invalid Education in years", MessageBoxButton.OK, MessageBoxImage.Warning);
                    e.Handled = true;
                }
            }
            catch (Exception exc){ ExceptionHelper.LogException(exc.Message + "-selecting education"); }
        }

        /// <summary>
        /// Check if user inputted for RaterAgeTextBox is valid (numeric)
        /// </summary>
        private void RaterAgeTextBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            try
            {
                // The same per-keystroke filter as education in years, with its own warning text.
                // CreateModelFromView later parses whatever remains.
                var service = new AdministrationFormService();
                // validate the input before data has been entered.
                if (!(DataValidationHelper.IsTextAllowed(e.Text)))
                {
                    MessageBox.Show("Rater Age must be numeric", "Invalid Rater Age", MessageBoxButton.OK, MessageBoxImage.Warning);
                    e.Handled = true;
                }
            }
            catch (Exception exc) { ExceptionHelper.LogException(exc.Message + "-inputting text"); }
        }

        private void FirstNameTextBox_LostFocus(object sender, RoutedEventArgs e)
        {
            // Like the title box, both first-name events share one validation routine.
            FirstNameValidate();
        }

        private void FirstNameTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            FirstNameValidate();
        }

        private void FirstNameValidate()
        {
            // An empty or whitespace-only first name disables Save directly. Otherwise the full
            // RequiredFieldsFilled check decides, the same way as TitleValidate.
            try
            {
                // disable the save button
                if (string.IsNullOrEmpty(FirstNameTextBox.Text.Trim()))
                {
                    FirstNameTextBox.BorderBrush = System.Windows.Media.Brushes.Red;
                    SaveButton.IsEnabled = false;
                }
                else
                {
                    // enable the save button
                    SaveButton.IsEnabled = RequiredFieldsFilled(false);
                }

                SaveButton.Foreground = SaveButton.IsEnabled ? System.Windows.Media.Brushes.White : System.Windows.Media.Brushes.Gray;
            }
            catch (Exception exc) { ExceptionHelper.LogException(exc.Message + "-inputting text"); }
        }

        // clear the red border on the First name textbox upon entry
        private void FirstNameTextBox_GotFocus(object sender, RoutedEventArgs e)
        {
            try
            {
                // Entering the box sets black. The next check sets red or restores the default.
                FirstNameTextBox.BorderBrush = System.Windows.Media.Brushes.Black;
            }
            catch (Exception exc) { ExceptionHelper.LogException(exc.Message + "-inputting text"); }
        }

        /// <summary>
        /// If "Other" is chosen from RelationshipToTheIndividualComboBox, then unlock RelationshipToTheIndividualDescriptionTextBox
        /// </summary>
        private void RelationshipToTheIndividualComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                // The description box is unlocked only for the exact text "Other", and any other
                // choice locks and empties it. The null test covers this firing during
                // construction, before the box is assigned. The string cast requires each item's
                // Content to be text.
                var cb = (ComboBox)sender;
                var id = (ComboBoxItem)cb.SelectedItem;
                var selectedContent = (string)id.Content;
                if (selectedContent == "Other")
                    RelationshipToTheIndividualDescriptionTextBox.IsEnabled = true;
                else if (RelationshipToTheIndividualDescriptionTextBox != null)
                {
                    RelationshipToTheIndividualDescriptionTextBox.IsEnabled = false;
                    RelationshipToTheIndividualDescriptionTextBox.Text = "";
                }
            }
            catch (Exception exc) { ExceptionHelper.LogException(exc.Message + "-selecting relationship"); }
        }
        
        /// <summary>
        ///  Validate the Raw Score text box (only allow digits to be entered for raw score)
        /// </summary>
        private void CommunicationRawScoreTextBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            try
            {
                // Keystrokes the helper rejects are refused one character at a time. The range
                // check happens afterwards in the TextChanged handler.
                if (!(DataValidationHelper.IsTextAllowed(e.Text)))
                {
                    MessageBox.Show("Raw Score must be numeric", "Invalid Raw Score", MessageBoxButton.OK, MessageBoxImage.Warning);
                    e.Handled = true;
                }
            }
            catch (Exception exc) { ExceptionHelper.LogException(exc.Message + "-inputting text"); }
        }

        /// <summary>
        /// Validate the Communication Number Of Skipped Items is within 0 and 75
        /// </summary>
        private void CommunicationNumberOfSkippedItems_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Runs on every text change. Empty text, non-numeric text, or text too long for an int
            // fails TryParse and skips the check. A number outside the range up to COMM_MAX shows
            // the helper's message and empties the box. For example, typing "7" then "6" passes at
            // 7, but 76 exceeds 75 and is cleared.
            try
            {
                Int32 intValue;
                string msg;
                var txtbox = sender as TextBox;
                bool isNumeric = int.TryParse(txtbox.Text, out intValue);
                if (isNumeric && !DataValidationHelper.IsRangeValid(0, COMM_MAX, Convert.ToInt32(txtbox.Text), out msg, "none"))
                {
                    MessageBox.Show(msg, "Skipped Items out of range", MessageBoxButton.OK, MessageBoxImage.Warning);
                    // Emptying the box raises TextChanged again, but empty text fails TryParse, so
                    // the handler does not repeat.
                    txtbox.Text = string.Empty;
                }
            }
                
            catch (Exception exc) { ExceptionHelper.LogException(exc.Message + "-inputting text"); }
        }

        /// <summary>
        /// Validate the Communication Number Of Guessed Items is within 0 and 75
        /// </summary>
        private void CommunicationNumberOfGuessedItems_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                Int32 intValue;
                string msg;
                var txtbox = sender as TextBox;
                bool isNumeric = int.TryParse(txtbox.Text, out intValue);
                // Guessed items use the same bound as skipped items. No check compares skipped,
                // guessed and raw score with each other.
                if ((isNumeric) && !DataValidationHelper.IsRangeValid(0, COMM_MAX, Convert.ToInt32(txtbox.Text), out msg, "none"))
                {
                    MessageBox.Show(msg, "Guessed Items out of range", MessageBoxButton.OK, MessageBoxImage.Warning);
                    txtbox.Text = string.Empty;
                }
            }
                
            catch (Exception exc) { ExceptionHelper.LogException(exc.Message + "-inputting text"); }
        }

        private void CommunicationRawScoreTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                Int32 intValue;
                string msg;
                var txtbox = sender as TextBox;
                bool isNumeric = int.TryParse(txtbox.Text, out intValue);
                // Same bound as the counts, but the domain name is passed where the count checks
                // pass "none".
                if ((isNumeric) && !DataValidationHelper.IsRangeValid(0, COMM_MAX, Convert.ToInt32(txtbox.Text), out msg, "Communication"))
                {
                    MessageBox.Show(msg, "Raw Score out of range", MessageBoxButton.OK, MessageBoxImage.Warning);
                    txtbox.Text = string.Empty;
                }
            }
                
            catch (Exception exc) { ExceptionHelper.LogException(exc.Message + "-inputting text"); }
        }

        /// <summary>
        /// Validate the Raw Score text box (only allow digits to be entered for raw score)
        /// </summary>
        private void CommunityUseRawScoreTextBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            try
            {
                // Same keystroke filter as the Communication raw score, guarding the Community Use
                // raw box.
                if (!(DataValidationHelper.IsTextAllowed(e.Text)))
                {
                    MessageBox.Show("Raw Score must be numeric", "Invalid Raw Score", MessageBoxButton.OK, MessageBoxImage.Warning);
                    e.Handled = true;
                }
            }
                
            catch (Exception exc) { ExceptionHelper.LogException(exc.Message + "-inputting text"); }
        }

        ///// <summary>
        ///// Validate the CommunityUse Number of Skipped Items is within 0 and 72
        ///// </summary>
        private void CommunityUseNumberOfSkippedItemsTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                Int32 intValue;
                string msg;
                var txtbox = sender as TextBox;
                bool isNumeric = int.TryParse(txtbox.Text, out intValue);
                // With COMMUSE_MAX at 72, a skipped count of 73 exceeds the bound, is reported,
                // and is cleared.
                if (isNumeric && !DataValidationHelper.IsRangeValid(0, COMMUSE_MAX, Convert.ToInt32(txtbox.Text), out msg, "none"))
                {
                    MessageBox.Show(msg, "Skipped Items out of range", MessageBoxButton.OK, MessageBoxImage.Warning);
                    txtbox.Text = string.Empty;
                }
            }
                
            catch (Exception exc) { ExceptionHelper.LogException(exc.Message + "-inputting text"); }
        }

        private void CommunityUseNumberOfGuessedItemsTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                Int32 intValue;
                string msg;
                var txtbox = sender as TextBox;
                bool isNumeric = int.TryParse(txtbox.Text, out intValue);
                // The same 0 to COMMUSE_MAX test applies to guessed items.
                if ((isNumeric) && !DataValidationHelper.IsRangeValid(0, COMMUSE_MAX, Convert.ToInt32(txtbox.Text), out msg, "none"))
                {
                    MessageBox.Show(msg, "Guessed Items out of range", MessageBoxButton.OK, MessageBoxImage.Warning);
                    txtbox.Text = string.Empty;
                }
            }
                
            catch (Exception exc) { ExceptionHelper.LogException(exc.Message + "-inputting text"); }
        }

        private void CommunityUseRawScoreTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                Int32 intValue;
                string msg;
                var txtbox = sender as TextBox;
                bool isNumeric = int.TryParse(txtbox.Text, out intValue);
                // A raw score such as 80 exceeds COMMUSE_MAX, so the message carries the
                // "Community Use" name and the box empties.
                if ((isNumeric) && !DataValidationHelper.IsRangeValid(0, COMMUSE_MAX, Convert.ToInt32(txtbox.Text), out msg, "Community Use"))
                {
                    MessageBox.Show(msg, "Raw Score out of range", MessageBoxButton.OK, MessageBoxImage.Warning);
                    txtbox.Text = string.Empty;
                }
            }

            catch (Exception exc) { ExceptionHelper.LogException(exc.Message + "-inputting text"); }
        }

        /// <summary>
        /// Validate the Raw Score text box (only allow digits to be entered for raw score)
        /// </summary>
        private void FunctionalAcademicsRawScoreTextBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            try
            {
                // Keystroke filter for the Functional Academics raw score. The range is enforced
                // in its TextChanged handler.
                if (!(DataValidationHelper.IsTextAllowed(e.Text)))
                {
                    MessageBox.Show("Raw Score must be numeric", "Invalid Raw Score", MessageBoxButton.OK, MessageBoxImage.Warning);
                    e.Handled = true;
                }
            }
                
            catch (Exception exc) { ExceptionHelper.LogException(exc.Message + "-inputting text"); }
        }

        ///// <summary>
        ///// Validate the FunctionalAcademics Number Of Skipped Items is within 0 and 72
        ///// </summary>
        private void FunctionalAcademicsNumberOfSkippedItemsTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                Int32 intValue;
                string msg;
                var txtbox = sender as TextBox;
                bool isNumeric = int.TryParse(txtbox.Text, out intValue);
                // FA_MAX is 72, so for example 100 is out of range and removed.
                if (isNumeric && !DataValidationHelper.IsRangeValid(0, FA_MAX, Convert.ToInt32(txtbox.Text), out msg, "none"))
                {
                    MessageBox.Show(msg, "Skipped Items out of range", MessageBoxButton.OK, MessageBoxImage.Warning);
                    txtbox.Text = string.Empty;
                }
            }
            catch (Exception exc) { ExceptionHelper.LogException(exc.Message + "-inputting text"); }
        }

        private void FunctionalAcademicsNumberOfGuessedItemsTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                Int32 intValue;
                string msg;
                var txtbox = sender as TextBox;
                bool isNumeric = int.TryParse(txtbox.Text, out intValue);
                // Guessed items share FA_MAX with skipped items and the raw score.
                if ((isNumeric) && !DataValidationHelper.IsRangeValid(0, FA_MAX, Convert.ToInt32(txtbox.Text), out msg, "none"))
                {
                    MessageBox.Show(msg, "Guessed Items out of range", MessageBoxButton.OK, MessageBoxImage.Warning);
                    txtbox.Text = string.Empty;
                }
            }
            catch (Exception exc) { ExceptionHelper.LogException(exc.Message + "-inputting text"); }
        }

        private void FunctionalAcademicsRawScoreTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                Int32 intValue;
                string msg;
                var txtbox = sender as TextBox;
                bool isNumeric = int.TryParse(txtbox.Text, out intValue);
                // The label passed here is ACADEMICS_LBL rather than an inline string.
                if ((isNumeric) && !DataValidationHelper.IsRangeValid(0, FA_MAX, Convert.ToInt32(txtbox.Text), out msg, ACADEMICS_LBL))
                {
                    MessageBox.Show(msg, "Raw Score out of range", MessageBoxButton.OK, MessageBoxImage.Warning);
                    txtbox.Text = string.Empty;
                }
            }

            catch (Exception exc) { ExceptionHelper.LogException(exc.Message + "-inputting text"); }
        }

        /// <summary>
        /// Validate the Raw Score text box (only allow digits to be entered for raw score)
        /// </summary>
        private void HomeLivingRawScoreTextBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            try
            {
                // Keystroke filter for the Home Living raw score.
                if (!(DataValidationHelper.IsTextAllowed(e.Text)))
                {
                    MessageBox.Show("Raw Score must be numeric", "Invalid Raw Score", MessageBoxButton.OK, MessageBoxImage.Warning);
                    e.Handled = true;
                }
            }
                
            catch (Exception exc) { ExceptionHelper.LogException(exc.Message + "-inputting text"); }
        }

        ///// <summary>
        ///// Validate the HomeAndLiving Number Of Skipped Items is within 0 and 72
        ///// </summary>
        private void HomeLivingNumberOfSkippedItemsTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                Int32 intValue;
                string msg;
                var txtbox = sender as TextBox;
                bool isNumeric = int.TryParse(txtbox.Text, out intValue);
                // HLSL_MAX is 72, so for example 90 skipped items is reported and cleared.
                if (isNumeric && !DataValidationHelper.IsRangeValid(0, HLSL_MAX, Convert.ToInt32(txtbox.Text), out msg, "none"))
                {
                    MessageBox.Show(msg, "Skipped Items out of range", MessageBoxButton.OK, MessageBoxImage.Warning);
                    txtbox.Text = string.Empty;
                }
            }
            catch (Exception exc) { ExceptionHelper.LogException(exc.Message + "-inputting text"); }
        }

        private void HomeLivingNumberOfGuessedItemsTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                Int32 intValue;
                string msg;
                var txtbox = sender as TextBox;
                bool isNumeric = int.TryParse(txtbox.Text, out intValue);
                // Guessed items use HLSL_MAX as well.
                if ((isNumeric) && !DataValidationHelper.IsRangeValid(0, HLSL_MAX, Convert.ToInt32(txtbox.Text), out msg, "none"))
                {
                    MessageBox.Show(msg, "Guessed Items out of range", MessageBoxButton.OK, MessageBoxImage.Warning);
                    txtbox.Text = string.Empty;
                }
            }
            catch (Exception exc) { ExceptionHelper.LogException(exc.Message + "-inputting text"); }
        }

        private void HomeLivingRawScoreTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                Int32 intValue;
                string msg;
                var txtbox = sender as TextBox;
                bool isNumeric = int.TryParse(txtbox.Text, out intValue);
                // HLSL_LBL supplies the domain name for the message.
                if ((isNumeric) && !DataValidationHelper.IsRangeValid(0, HLSL_MAX, Convert.ToInt32(txtbox.Text), out msg, HLSL_LBL))
                {
                    MessageBox.Show(msg, "Raw Score out of range", MessageBoxButton.OK, MessageBoxImage.Warning);
                    txtbox.Text = string.Empty;
                }
            }

            catch (Exception exc) { ExceptionHelper.LogException(exc.Message + "-inputting text"); }
        }

        /// <summary>
        /// Validate the Raw Score text box (only allow digits to be entered for raw score)
        /// </summary>
        private void HealthAndSafetyRawScoreTextBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            try
            {
                // Keystroke filter for the Health and Safety raw score.
                if (!(DataValidationHelper.IsTextAllowed(e.Text)))
                {
                    MessageBox.Show("Raw Score must be numeric", "Invalid Raw Score", MessageBoxButton.OK, MessageBoxImage.Warning);
                    e.Handled = true;
                }
            }
                
            catch (Exception exc) { ExceptionHelper.LogException(exc.Message + "-inputting text"); }
        }

        ///// <summary>
        ///// Validate the HealthAndSafety Number Of Skipped Items is within 0 and 60
        ///// </summary>
        private void HealthAndSafetyNumberOfSkippedItemsTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                Int32 intValue;
                string msg;
                var txtbox = sender as TextBox;
                bool isNumeric = int.TryParse(txtbox.Text, out intValue);
                // HEALTH_MAX is 60, the lowest bound here, so for example 61 is already out of
                // range.
                if (isNumeric && !DataValidationHelper.IsRangeValid(0, HEALTH_MAX, Convert.ToInt32(txtbox.Text), out msg, "none"))
                {
                    MessageBox.Show(msg, "Skipped Items out of range", MessageBoxButton.OK, MessageBoxImage.Warning);
                    txtbox.Text = string.Empty;
                }
            }
            catch (Exception exc) { ExceptionHelper.LogException(exc.Message + "-inputting text"); }
        }

        private void HealthAndSafetyNumberOfGuesseditemsTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                Int32 intValue;
                string msg;
                var txtbox = sender as TextBox;
                bool isNumeric = int.TryParse(txtbox.Text, out intValue);
                // The same bound of 60 applies to guessed items.
                if ((isNumeric) && !DataValidationHelper.IsRangeValid(0, HEALTH_MAX, Convert.ToInt32(txtbox.Text), out msg, "none"))
                {
                    MessageBox.Show(msg, "Guessed Items out of range", MessageBoxButton.OK, MessageBoxImage.Warning);
                    txtbox.Text = string.Empty;
                }
            }
            catch (Exception exc) { ExceptionHelper.LogException(exc.Message + "-inputting text"); }
        }

        private void HealthAndSafetyRawScoreTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                Int32 intValue;
                string msg;
                var txtbox = sender as TextBox;
                bool isNumeric = int.TryParse(txtbox.Text, out intValue);
                // A raw score of 61 or more fails against HEALTH_MAX and is cleared with a "Health
                // and Safety" message.
                if ((isNumeric) && !DataValidationHelper.IsRangeValid(0, HEALTH_MAX, Convert.ToInt32(txtbox.Text), out msg, "Health and Safety"))
                {
                    MessageBox.Show(msg, "Raw Score out of range", MessageBoxButton.OK, MessageBoxImage.Warning);
                    txtbox.Text = string.Empty;
                }
            }

            catch (Exception exc) { ExceptionHelper.LogException(exc.Message + "-inputting text"); }
        }

        /// <summary>
        /// Validate the Raw Score text box (only allow digits to be entered for raw score)
        /// </summary>
        private void LeisureRawScoreTextBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            try
            {
                // Keystroke filter for the Leisure raw score.
                if (!(DataValidationHelper.IsTextAllowed(e.Text)))
                {
                    MessageBox.Show("Raw Score must be numeric", "Invalid Raw Score", MessageBoxButton.OK, MessageBoxImage.Warning);
                    e.Handled = true;
                }
            }
                
            catch (Exception exc) { ExceptionHelper.LogException(exc.Message + "-inputting text"); }
        }

        ///// <summary>
        ///// Validate the Leisure Number Of Skipped Items is within 0 and 66
        ///// </summary>
        private void LeisureNumberOfSkippedItemsTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                Int32 intValue;
                string msg;
                var txtbox = sender as TextBox;
                bool isNumeric = int.TryParse(txtbox.Text, out intValue);
                // LEISURE_MAX is 66, so for example 67 is refused and cleared.
                if (isNumeric && !DataValidationHelper.IsRangeValid(0, LEISURE_MAX, Convert.ToInt32(txtbox.Text), out msg, "none"))
                {
                    MessageBox.Show(msg, "Skipped Items out of range", MessageBoxButton.OK, MessageBoxImage.Warning);
                    txtbox.Text = string.Empty;
                }
            }
            catch (Exception exc) { ExceptionHelper.LogException(exc.Message + "-inputting text"); }
        }

        private void LeisureNumberOfGuessedItemsTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                Int32 intValue;
                string msg;
                var txtbox = sender as TextBox;
                bool isNumeric = int.TryParse(txtbox.Text, out intValue);
                // Guessed items also use LEISURE_MAX.
                if ((isNumeric) && !DataValidationHelper.IsRangeValid(0, LEISURE_MAX, Convert.ToInt32(txtbox.Text), out msg, "none"))
                {
                    MessageBox.Show(msg, "Guessed Items out of range", MessageBoxButton.OK, MessageBoxImage.Warning);
                    txtbox.Text = string.Empty;
                }
            }
            catch (Exception exc) { ExceptionHelper.LogException(exc.Message + "-inputting text"); }
        }

        private void LeisureRawScoreTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                Int32 intValue;
                string msg;
                var txtbox = sender as TextBox;
                bool isNumeric = int.TryParse(txtbox.Text, out intValue);
                // A raw score such as 70 exceeds 66 and is cleared with a "Leisure" message.
                if ((isNumeric) && !DataValidationHelper.IsRangeValid(0, LEISURE_MAX, Convert.ToInt32(txtbox.Text), out msg, "Leisure"))
                {
                    MessageBox.Show(msg, "Raw Score out of range", MessageBoxButton.OK, MessageBoxImage.Warning);
                    txtbox.Text = string.Empty;
                }
            }

            catch (Exception exc) { ExceptionHelper.LogException(exc.Message + "-inputting text"); }
        }

        /// <summary>
        /// Validate the Raw Score text box (only allow digits to be entered for raw score)
        /// </summary>
        private void SelfCareRawScoreTextBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            try
            {
                // Keystroke filter for the Self-Care raw score.
                if (!(DataValidationHelper.IsTextAllowed(e.Text)))
                {
                    MessageBox.Show("Raw Score must be numeric", "Invalid Raw Score", MessageBoxButton.OK, MessageBoxImage.Warning);
                    e.Handled = true;
                }
            }
                
            catch (Exception exc) { ExceptionHelper.LogException(exc.Message + "-inputting text"); }
        }

        ///// <summary>
        ///// Validate the SelfCare Number Of Skipped Items is within 0 and 78
        ///// </summary>
        private void SelfCareNumberOfSkippedItemsTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                Int32 intValue;
                string msg;
                var txtbox = sender as TextBox;
                bool isNumeric = int.TryParse(txtbox.Text, out intValue);
                // SELFCARE_MAX is 78, the highest bound here, so for example 79 is out of range.
                if (isNumeric && !DataValidationHelper.IsRangeValid(0, SELFCARE_MAX, Convert.ToInt32(txtbox.Text), out msg, "none"))
                {
                    MessageBox.Show(msg, "Skipped Items out of range", MessageBoxButton.OK, MessageBoxImage.Warning);
                    txtbox.Text = string.Empty;
                }
            }
            catch (Exception exc) { ExceptionHelper.LogException(exc.Message + "-inputting text"); }
        }

        private void SelfCareNumberOfGuessedItemsTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                Int32 intValue;
                string msg;
                var txtbox = sender as TextBox;
                bool isNumeric = int.TryParse(txtbox.Text, out intValue);
                // Guessed items share SELFCARE_MAX.
                if ((isNumeric) && !DataValidationHelper.IsRangeValid(0, SELFCARE_MAX, Convert.ToInt32(txtbox.Text), out msg, "none"))
                {
                    MessageBox.Show(msg, "Guessed Items out of range", MessageBoxButton.OK, MessageBoxImage.Warning);
                    txtbox.Text = string.Empty;
                }
            }
            catch (Exception exc) { ExceptionHelper.LogException(exc.Message + "-inputting text"); }
        }

        private void SelfCareRawScoreTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                Int32 intValue;
                string msg;
                var txtbox = sender as TextBox;
                bool isNumeric = int.TryParse(txtbox.Text, out intValue);
                // For example, a raw score of 80 exceeds 78 and is cleared with a "Self-Care"
                // message.
                if ((isNumeric) && !DataValidationHelper.IsRangeValid(0, SELFCARE_MAX, Convert.ToInt32(txtbox.Text), out msg, "Self-Care"))
                {
                    MessageBox.Show(msg, "Raw Score out of range", MessageBoxButton.OK, MessageBoxImage.Warning);
                    txtbox.Text = string.Empty;
                }
            }
                
            catch (Exception exc) { ExceptionHelper.LogException(exc.Message + "-inputting text"); }
        }
                
        /// <summary>
        /// Validate the Raw Score text box (only allow digits to be entered for raw score)
        /// </summary>
        private void SelfDirectionRawScoreTextBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            try
            {
                // Keystroke filter for the Self-Direction raw score.
                if (!(DataValidationHelper.IsTextAllowed(e.Text)))
                {
                    MessageBox.Show("Raw Score must be numeric", "Invalid Raw Score", MessageBoxButton.OK, MessageBoxImage.Warning);
                    e.Handled = true;
                }
            }
                
            catch (Exception exc) { ExceptionHelper.LogException(exc.Message + "-inputting text"); }
        }

        ///// <summary>
        ///// Validate the SelfDirection Number Of Skipped Items is within 0 and 75
        ///// </summary>
        private void SelfDirectionNumberOfSkippedItemsTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                Int32 intValue;
                string msg;
                var txtbox = sender as TextBox;
                bool isNumeric = int.TryParse(txtbox.Text, out intValue);
                // SELFDIR_MAX is 75, so for example 76 skipped items is reported and cleared.
                if (isNumeric && !DataValidationHelper.IsRangeValid(0, SELFDIR_MAX, Convert.ToInt32(txtbox.Text), out msg, "none"))
                {
                    MessageBox.Show(msg, "Skipped Items out of range", MessageBoxButton.OK, MessageBoxImage.Warning);
                    txtbox.Text = string.Empty;
                }
            }
            catch (Exception exc) { ExceptionHelper.LogException(exc.Message + "-inputting text"); }
        }

        private void SelfDirectionNumberOfGuessedItemsTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                Int32 intValue;
                string msg;
                var txtbox = sender as TextBox;
                bool isNumeric = int.TryParse(txtbox.Text, out intValue);
                // Guessed items use SELFDIR_MAX as well.
                if ((isNumeric) && !DataValidationHelper.IsRangeValid(0, SELFDIR_MAX, Convert.ToInt32(txtbox.Text), out msg, "none"))
                {
                    MessageBox.Show(msg, "Guessed Items out of range", MessageBoxButton.OK, MessageBoxImage.Warning);
                    txtbox.Text = string.Empty;
                }
            }
            catch (Exception exc) { ExceptionHelper.LogException(exc.Message + "-inputting text"); }
        }

        private void SelfDirectionRawScoreTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                Int32 intValue;
                string msg;
                var txtbox = sender as TextBox;
                bool isNumeric = int.TryParse(txtbox.Text, out intValue);
                // The raw score shares the bound of 75 and names "Self-Direction" in its message.
                if ((isNumeric) && !DataValidationHelper.IsRangeValid(0, SELFDIR_MAX, Convert.ToInt32(txtbox.Text), out msg, "Self-Direction"))
                {
                    MessageBox.Show(msg, "Raw Score out of range", MessageBoxButton.OK, MessageBoxImage.Warning);
                    txtbox.Text = string.Empty;
                }
            }
                
            catch (Exception exc) { ExceptionHelper.LogException(exc.Message + "-inputting text"); }
        }

        /// <summary>
        /// Validate the Raw Score text box (only allow digits to be entered for raw score)
        /// </summary>
        private void SocialRawScoreTextBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            try
            {
                // Keystroke filter for the Social raw score.
                if (!(DataValidationHelper.IsTextAllowed(e.Text)))
                {
                    MessageBox.Show("Raw Score must be numeric", "Invalid Raw Score", MessageBoxButton.OK, MessageBoxImage.Warning);
                    e.Handled = true;
                }
            }
                
            catch (Exception exc) { ExceptionHelper.LogException(exc.Message + "-inputting text"); }
        }

        ///// <summary>
        ///// Validate the Social Number Of Skipped Items is within 0 and 75
        ///// </summary>
        private void SocialNumberOfSkippedItemsTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                Int32 intValue;
                string msg;
                var txtbox = sender as TextBox;
                bool isNumeric = int.TryParse(txtbox.Text, out intValue);
                // SOCIAL_MAX is 75, so for example 76 is out of range.
                if (isNumeric && !DataValidationHelper.IsRangeValid(0, SOCIAL_MAX, Convert.ToInt32(txtbox.Text), out msg, "none"))
                {
                    MessageBox.Show(msg, "Skipped Items out of range", MessageBoxButton.OK, MessageBoxImage.Warning);
                    txtbox.Text = string.Empty;
                }
            }
            catch (Exception exc) { ExceptionHelper.LogException(exc.Message + "-inputting text"); }
        }

        private void SocialNumberOfGuessedItemsTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                Int32 intValue;
                string msg;
                var txtbox = sender as TextBox;
                bool isNumeric = int.TryParse(txtbox.Text, out intValue);
                // Guessed items share SOCIAL_MAX.
                if ((isNumeric) && !DataValidationHelper.IsRangeValid(0, SOCIAL_MAX, Convert.ToInt32(txtbox.Text), out msg, "none"))
                {
                    MessageBox.Show(msg, "Guessed Items out of range", MessageBoxButton.OK, MessageBoxImage.Warning);
                    txtbox.Text = string.Empty;
                }
            }
            catch (Exception exc) { ExceptionHelper.LogException(exc.Message + "-inputting text"); }
        }

        private void SocialRawScoreTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                Int32 intValue;
                string msg;
                var txtbox = sender as TextBox;
                bool isNumeric = int.TryParse(txtbox.Text, out intValue);
                // For example, a Social raw score of 76 is cleared with a "Social" message.
                if ((isNumeric) && !DataValidationHelper.IsRangeValid(0, SOCIAL_MAX, Convert.ToInt32(txtbox.Text), out msg, "Social"))
                {
                    MessageBox.Show(msg, "Raw Score out of range", MessageBoxButton.OK, MessageBoxImage.Warning);
                    txtbox.Text = string.Empty;
                }
            }
                
            catch (Exception exc) { ExceptionHelper.LogException(exc.Message + "-inputting text"); }
        }

        /// <summary>
        /// Validate the Raw Score text box (only allow digits to be entered for raw score)
        /// </summary>
        private void WorkMotorRawScoreTextBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            try
            {
                // Keystroke filter for the work/motor raw score. While that box is locked with
                // "N/A", it receives no typing.
                if (!(DataValidationHelper.IsTextAllowed(e.Text)))
                {
                    MessageBox.Show("Raw Score must be numeric", "Invalid Raw Score", MessageBoxButton.OK, MessageBoxImage.Warning);
                    e.Handled = true;
                }
            }
                
            catch (Exception exc) { ExceptionHelper.LogException(exc.Message + "-inputting text"); }
        }

        ///// <summary>
        ///// Validate the WorkMotor Number Of Skipped Items is within 0 and 72
        ///// </summary>
        private void WorkMotorNumberOfSkippedItemsTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                Int32 intValue;
                string msg;
                var txtbox = sender as TextBox;
                bool isNumeric = int.TryParse(txtbox.Text, out intValue);
                // WKMO_MAX is 72, so for example 73 is cleared. The box is only editable during a
                // part-time or full-time job choice.
                if (isNumeric && !DataValidationHelper.IsRangeValid(0, WKMO_MAX, Convert.ToInt32(txtbox.Text), out msg, "none"))
                {
                    MessageBox.Show(msg, "Skipped Items out of range", MessageBoxButton.OK, MessageBoxImage.Warning);
                    txtbox.Text = string.Empty;
                }
            }
            catch (Exception exc) { ExceptionHelper.LogException(exc.Message + "-inputting text"); }
        }

        private void WorkMotorNumberOfGuessedItemsTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                Int32 intValue;
                string msg;
                var txtbox = sender as TextBox;
                bool isNumeric = int.TryParse(txtbox.Text, out intValue);
                // Guessed items also use WKMO_MAX.
                if ((isNumeric) && !DataValidationHelper.IsRangeValid(0, WKMO_MAX, Convert.ToInt32(txtbox.Text), out msg, "none"))
                {
                    MessageBox.Show(msg, "Guessed Items out of range", MessageBoxButton.OK, MessageBoxImage.Warning);
                    txtbox.Text = string.Empty;
                }
            }
            catch (Exception exc) { ExceptionHelper.LogException(exc.Message + "-inputting text"); }
        }

        private void WorkMotorRawScoreTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                Int32 intValue;
                string msg;
                var txtbox = sender as TextBox;
                bool isNumeric = int.TryParse(txtbox.Text, out intValue);
                // The "N/A" text written by the employment handler fails TryParse, so it passes
                // through here unchecked. A number above 72 is cleared with the WKMO_LBL name.
                if ((isNumeric) && !DataValidationHelper.IsRangeValid(0, WKMO_MAX, Convert.ToInt32(txtbox.Text), out msg, WKMO_LBL))
                {
                    MessageBox.Show(msg, "Raw Score out of range", MessageBoxButton.OK, MessageBoxImage.Warning);
                    txtbox.Text = string.Empty;
                }
            }
                
            catch (Exception exc) { ExceptionHelper.LogException(exc.Message + "-inputting text"); }
        }


        /// <summary>
        /// Validate Summary Test radio buttons
        /// </summary>
        private void SummaryStmtNone_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Also called from RefreshAge with null arguments, which it never reads. Save is
                // recomputed before FSIQ is emptied. Emptying FSIQ raises FSIQText_TextChanged,
                // which validates and recomputes Save again and may show the FSIQ label. The label
                // is therefore hidden a second time after the clear.
                SummaryStatementOptions.IsEnabled = false;
                SummaryAssessmentDateValidationLabel.Visibility = Visibility.Hidden;
                FSIQValidationLabel.Visibility = Visibility.Hidden;
                SaveButton.IsEnabled = RequiredFieldsFilled(false);
                SaveButton.Foreground = SaveButton.IsEnabled ? System.Windows.Media.Brushes.White : System.Windows.Media.Brushes.Gray;
                FSIQText.Text = string.Empty;
                FSIQValidationLabel.Visibility = Visibility.Hidden;
            }
            catch (Exception exc) { ExceptionHelper.LogAndShowException(exc, ExceptionHelper.ExceptionClass.Warn, "Error Occurred", "Inputs invalid, please check and retry.", MessageBoxButton.OK, MessageBoxImage.Warning); }
        }

        private void SummaryStmtWISC5_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Enabling the option group and re-running RequiredFieldsFilled at once marks the
                // newly required summary date and FSIQ in red if they are missing.
                SummaryStatementOptions.IsEnabled = true;

                // show summary required validation, if required
                SaveButton.IsEnabled = RequiredFieldsFilled(false);

                SaveButton.Foreground = SaveButton.IsEnabled ? System.Windows.Media.Brushes.White : System.Windows.Media.Brushes.Gray;
            }
            catch (Exception exc) { ExceptionHelper.LogAndShowException(exc, ExceptionHelper.ExceptionClass.Warn, "Error Occurred", "Inputs invalid, please check and retry.", MessageBoxButton.OK, MessageBoxImage.Warning); }
        }

        private void SummaryStmtWPPSI4_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Same steps as the other test options. Which option is chosen matters later, in
                // FSIQValidate and CreateModelFromView.
                SummaryStatementOptions.IsEnabled = true;

                // show summary required validation, if required
                SaveButton.IsEnabled = RequiredFieldsFilled(false);

                SaveButton.Foreground = SaveButton.IsEnabled ? System.Windows.Media.Brushes.White : System.Windows.Media.Brushes.Gray;
            }
            catch (Exception exc) { ExceptionHelper.LogAndShowException(exc, ExceptionHelper.ExceptionClass.Warn, "Error Occurred", "Inputs invalid, please check and retry.", MessageBoxButton.OK, MessageBoxImage.Warning); }
        }

        private void SummaryStmtWAIS4_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Same steps again. Only the checked state differs, and RequiredFieldsFilled and
                // IsSaveFormValid read it.
                SummaryStatementOptions.IsEnabled = true;

                // show summary required validation, if required
                SaveButton.IsEnabled = RequiredFieldsFilled(false);

                SaveButton.Foreground = SaveButton.IsEnabled ? System.Windows.Media.Brushes.White : System.Windows.Media.Brushes.Gray;
            }
            catch (Exception exc) { ExceptionHelper.LogAndShowException(exc, ExceptionHelper.ExceptionClass.Warn, "Error Occurred", "Inputs invalid, please check and retry.", MessageBoxButton.OK, MessageBoxImage.Warning); }
        }

        /// <summary>
        /// refresh Summary session age validation
        /// </summary>
        private void SummaryAssessmentDateMonth_GotFocus(object sender, RoutedEventArgs e)
        {
            try
            {
                // Only recomputes which summary date combos are enabled.
                EnableSummaryAssessmentDateFields();
            }
            catch (Exception exc) { ExceptionHelper.LogAndShowException(exc, ExceptionHelper.ExceptionClass.Warn, "Error Occurred", "Inputs invalid, please check and retry.", MessageBoxButton.OK, MessageBoxImage.Warning); }
        }


        /// <summary>
        /// Select an option from the Month dropdown to set summary assessment date
        /// </summary>
        private void SummaryAssessmentDateMonth_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                // All work is skipped while no test option is checked, so the summary day list is
                // neither rebuilt nor validated then.
                if (SummaryStmtWAIS4.IsChecked.Value || SummaryStmtWISC5.IsChecked.Value || SummaryStmtWPPSI4.IsChecked.Value)

                {
                    if (SummaryAssessmentDateDays != null)
                    {
                        // refesh the days because February can have 28 or 29 days
                        int dayIndex = SummaryAssessmentDateDays.SelectedIndex;
                        // The day list is rebuilt for the new month, and the old index is kept
                        // only if it still fits, as in the assessment month handler.
                        SummaryAssessmentDateDays.Items.Clear();
                        DateControlHelper.SetupDayDateControlItems(ref SummaryAssessmentDateDays, SummaryAssessmentDateMonth.SelectedIndex);
                        SummaryAssessmentDateDays.SelectedIndex = dayIndex >= SummaryAssessmentDateDays.Items.Count ? 0 : dayIndex;

                        
                        // The second operand alone admits any month above 0, so Save is recomputed
                        // whenever a month is chosen. Only an empty month disables Save and marks
                        // the summary date red.
                        if ((SummaryAssessmentDateYear.SelectedIndex > 0 && SummaryAssessmentDateMonth.SelectedIndex > 0 && SummaryAssessmentDateDays.SelectedIndex > 0) || SummaryAssessmentDateMonth.SelectedIndex > 0)
                            SaveButton.IsEnabled = RequiredFieldsFilled(false);
                        else
                        {
                            SaveButton.IsEnabled = false;
                            SetSummaryAssessmentDateValidState(false);
                        }
                        SaveButton.Foreground = SaveButton.IsEnabled ? System.Windows.Media.Brushes.White : System.Windows.Media.Brushes.Gray;

                        EnableSummaryAssessmentDateFields();
                    }
                }
            }
            catch (Exception exc) { ExceptionHelper.LogAndShowException(exc, ExceptionHelper.ExceptionClass.Invalid, null, "Invalid Summary Assessment Date", MessageBoxButton.OK, MessageBoxImage.Warning); }
        }
        

        /// <summary>
        /// refresh Summary session age validation
        /// </summary>
        private void SummaryAssessmentDateDays_GotFocus(object sender, RoutedEventArgs e)
        {
            try
            {
                // Only recomputes which summary date combos are enabled.
                EnableSummaryAssessmentDateFields();
            }
            catch (Exception exc) { ExceptionHelper.LogAndShowException(exc, ExceptionHelper.ExceptionClass.Warn, "Error Occurred", "Inputs invalid, please check and retry.", MessageBoxButton.OK, MessageBoxImage.Warning); }
        }

        /// <summary>
        /// Select an option from the Days dropdown to set summary assessment date
        /// </summary>
        private void SummaryAssessmentDateDays_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                if (SummaryStmtWAIS4.IsChecked.Value || SummaryStmtWISC5.IsChecked.Value || SummaryStmtWPPSI4.IsChecked.Value)

                {
                    // The year is unlocked first, and EnableSummaryAssessmentDateFields below then
                    // recomputes it from the day selection.
                    SummaryAssessmentDateYear.IsEnabled = true;

                    // Save is recomputed only when a day and a month are chosen. The year is not
                    // read here, and RequiredFieldsFilled checks it.
                    if (SummaryAssessmentDateDays.SelectedIndex > 0 && SummaryAssessmentDateMonth.SelectedIndex > 0 && SummaryAssessmentDateDays.SelectedIndex > 0)
                        SaveButton.IsEnabled = RequiredFieldsFilled(false);
                    else
                    {
                        SaveButton.IsEnabled = false;
                        SetSummaryAssessmentDateValidState(false);
                    }
                    SaveButton.Foreground = SaveButton.IsEnabled ? System.Windows.Media.Brushes.White : System.Windows.Media.Brushes.Gray;

                    EnableSummaryAssessmentDateFields();
                }
            }
            catch (Exception exc) { ExceptionHelper.LogAndShowException(exc, ExceptionHelper.ExceptionClass.Invalid, null, "Invalid Summary Assessment Date", MessageBoxButton.OK, MessageBoxImage.Warning); }
        }

        /// <summary>
        /// Select an option from the Year dropdown to set summary assessment date
        /// </summary>
        private void SummaryAssessmentDateYear_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                // With no test option checked, this handler still hides the summary date label,
                // whereas the month and day handlers do nothing in that case.
                if (SummaryStmtWAIS4.IsChecked.Value || SummaryStmtWISC5.IsChecked.Value || SummaryStmtWPPSI4.IsChecked.Value)

                {
                    // The second operand alone admits any chosen year. With no year, Save is off
                    // and the summary date is marked invalid.
                    if ((SummaryAssessmentDateYear.SelectedIndex > 0 && SummaryAssessmentDateMonth.SelectedIndex > 0 && SummaryAssessmentDateDays.SelectedIndex > 0) || SummaryAssessmentDateYear.SelectedIndex > 0)
                    {
                        SaveButton.IsEnabled = RequiredFieldsFilled(false);
                    }
                    else
                    {
                        SaveButton.IsEnabled = false;
                        SetSummaryAssessmentDateValidState(false);
                    }
                    SaveButton.Foreground = SaveButton.IsEnabled ? System.Windows.Media.Brushes.White : System.Windows.Media.Brushes.Gray;

                    EnableSummaryAssessmentDateFields();
                }
                else
                    SummaryAssessmentDateValidationLabel.Visibility = Visibility.Hidden;
            }
            catch (Exception exc) { ExceptionHelper.LogAndShowException(exc, ExceptionHelper.ExceptionClass.Invalid, null, "Invalid Summary Assessment Date", MessageBoxButton.OK, MessageBoxImage.Warning); }
        }

        /// <summary>
        /// Enable the Day and Year dropdowns of the summary assessment date
        /// </summary>
        private void EnableSummaryAssessmentDateFields()
        {
            try
            {
                // The summary date unlocks in the same order as the assessment date: day after
                // month, year after day.
                SummaryAssessmentDateDays.IsEnabled = SummaryAssessmentDateMonth.SelectedIndex > 0;
                SummaryAssessmentDateYear.IsEnabled = SummaryAssessmentDateDays.SelectedIndex > 0;
            }
            catch (Exception exc)
            {
                ExceptionHelper.LogAndShowException(exc, ExceptionHelper.ExceptionClass.Warn, "Error Occurred", "Inputs invalid, please check and retry.", MessageBoxButton.OK, MessageBoxImage.Warning);
            }
        }

        private void FSIQText_TextChanged(object sender, TextChangedEventArgs e)
        {
            // The text-changed path passes true. Both focus-loss paths pass false, and leaving the
            // box raises both PreviewLostKeyboardFocus and LostFocus, so that check runs twice.
            FSIQValidate(true);
        }

        private void FSIQText_LostFocus(object sender, RoutedEventArgs e)
        {
            FSIQValidate(false);
        }

        private void FSIQText_PreviewLostKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            FSIQValidate(false);
        }

        // Validate FSIQ is within the age range
        private bool FSIQValidate(bool isTextChangedEvent = false)
        {
            // Passes the text and the three options' nullable check states to
            // FSIQValidationHelper. On failure the label shows and the box is emptied, which
            // raises TextChanged and runs this method again on the empty text with
            // isTextChangedEvent true. Save is recomputed on every call. The method returns false
            // if the helper fails or anything throws.
            bool isFound = false;
            try
            {
                if (FSIQValidationHelper.ValidateFSIQ(FSIQText.Text, SummaryStmtWPPSI4.IsChecked, SummaryStmtWISC5.IsChecked, SummaryStmtWAIS4.IsChecked, isTextChangedEvent))
                {
                    FSIQValidationLabel.Visibility = Visibility.Hidden;
                    isFound = true;
                }
                else
                {
                    FSIQValidationLabel.Visibility = Visibility.Visible;
                    FSIQText.Text = string.Empty;
                }

                // enable or disable the save button
                SaveButton.IsEnabled = RequiredFieldsFilled(false);
                SaveButton.Foreground = SaveButton.IsEnabled ? System.Windows.Media.Brushes.White : System.Windows.Media.Brushes.Gray;
            }
            catch (Exception exc) { ExceptionHelper.LogAndShowException(exc, ExceptionHelper.ExceptionClass.Warn, "Error Occurred", "Inputs invalid, please check and retry.", MessageBoxButton.OK, MessageBoxImage.Warning); }
            return isFound;
        }

        private void CommunicationNumberOfSkippedItems_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            try
            {
                // Keystroke filter for the Communication skipped count. The TextChanged handler
                // still enforces the 0 to COMM_MAX range.
                if (!(DataValidationHelper.IsTextAllowed(e.Text)))
                {
                    MessageBox.Show("Number of Skipped Items must be numeric", "Invalid Raw Score", MessageBoxButton.OK, MessageBoxImage.Warning);
                    e.Handled = true;
                }
            }
            catch (Exception exc) { ExceptionHelper.LogAndShowException(exc, ExceptionHelper.ExceptionClass.Warn, "Error Occurred", "Inputs invalid, please check and retry.", MessageBoxButton.OK, MessageBoxImage.Warning); }
        }

        private void CommunicationNumberOfGuessedItems_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            try
            {
                // Keystroke filter for the Communication guessed count.
                if (!(DataValidationHelper.IsTextAllowed(e.Text)))
                {
                    MessageBox.Show("Number of Guessed Items must be numeric", "Invalid Raw Score", MessageBoxButton.OK, MessageBoxImage.Warning);
                    e.Handled = true;
                }
            }
            catch (Exception exc) { ExceptionHelper.LogAndShowException(exc, ExceptionHelper.ExceptionClass.Warn, "Error Occurred", "Inputs invalid, please check and retry.", MessageBoxButton.OK, MessageBoxImage.Warning); }
        }

        private void CommunityUseNumberOfSkippedItemsTextBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            try
            {
                // Keystroke filter for the Community Use skipped count. The range is checked on
                // text change.
                if (!(DataValidationHelper.IsTextAllowed(e.Text)))
                {
                    MessageBox.Show("Number of Skipped Items must be numeric", "Invalid Raw Score", MessageBoxButton.OK, MessageBoxImage.Warning);
                    e.Handled = true;
                }
            }
            catch (Exception exc) { ExceptionHelper.LogAndShowException(exc, ExceptionHelper.ExceptionClass.Warn, "Error Occurred", "Inputs invalid, please check and retry.", MessageBoxButton.OK, MessageBoxImage.Warning); }
        }

        private void CommunityUseNumberOfGuessedItemsTextBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            try
            {
                if (!(DataValidationHelper.IsTextAllowed(e.Text)))
                {
                    MessageBox.Show("Number of Guessed Items must be numeric", "Invalid Raw Score", MessageBoxButton.OK, MessageBoxImage.Warning);
                    e.Handled = true;
                }
            }
            catch (Exception exc) { ExceptionHelper.LogAndShowException(exc, ExceptionHelper.ExceptionClass.Warn, "Error Occurred", "Inputs invalid, please check and retry.", MessageBoxButton.OK, MessageBoxImage.Warning); }
        }

        private void FunctionalAcademicsNumberOfSkippedItemsTextBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            try
            {
                // Keystroke filter for the Functional Academics skipped count.
                if (!(DataValidationHelper.IsTextAllowed(e.Text)))
                {
                    MessageBox.Show("Number of Skipped Items must be numeric", "Invalid Raw Score", MessageBoxButton.OK, MessageBoxImage.Warning);
                    e.Handled = true;
                }
            }
            catch (Exception exc) { ExceptionHelper.LogAndShowException(exc, ExceptionHelper.ExceptionClass.Warn, "Error Occurred", "Inputs invalid, please check and retry.", MessageBoxButton.OK, MessageBoxImage.Warning); }
        }

        private void FunctionalAcademicsNumberOfGuessedItemsTextBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            try
            {
                if ( !(DataValidationHelper.IsTextAllowed(e.Text)))
                {
                    MessageBox.Show("Number of Guessed Items must be numeric", "Invalid Raw Score", MessageBoxButton.OK, MessageBoxImage.Warning);
                    e.Handled = true;
                }
            }
            catch (Exception exc) { ExceptionHelper.LogAndShowException(exc, ExceptionHelper.ExceptionClass.Warn, "Error Occurred", "Inputs invalid, please check and retry.", MessageBoxButton.OK, MessageBoxImage.Warning); }
        }

        private void HomeLivingNumberOfSkippedItemsTextBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            try
            {
                // Keystroke filter for the Home Living skipped count.
                if (!(DataValidationHelper.IsTextAllowed(e.Text)))
                {
                    MessageBox.Show("Number of Skipped Items must be numeric", "Invalid Raw Score", MessageBoxButton.OK, MessageBoxImage.Warning);
                    e.Handled = true;
                }
            }
            catch (Exception exc) { ExceptionHelper.LogAndShowException(exc, ExceptionHelper.ExceptionClass.Warn, "Error Occurred", "Inputs invalid, please check and retry.", MessageBoxButton.OK, MessageBoxImage.Warning); }
        }

        private void HomeLivingNumberOfGuessedItemsTextBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            try
            {
                if (!(DataValidationHelper.IsTextAllowed(e.Text)))
                {
                    MessageBox.Show("Number of Guessed Items must be numeric", "Invalid Raw Score", MessageBoxButton.OK, MessageBoxImage.Warning);
                    e.Handled = true;
                }
            }
            catch (Exception exc) { ExceptionHelper.LogAndShowException(exc, ExceptionHelper.ExceptionClass.Warn, "Error Occurred", "Inputs invalid, please check and retry.", MessageBoxButton.OK, MessageBoxImage.Warning); }
        }

        private void HealthAndSafetyNumberOfSkippedItemsTextBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            try
            {
                // Keystroke filter for the Health and Safety skipped count.
                if (!(DataValidationHelper.IsTextAllowed(e.Text)))
                {
                    MessageBox.Show("Number of Skipped Items must be numeric", "Invalid Raw Score", MessageBoxButton.OK, MessageBoxImage.Warning);
                    e.Handled = true;
                }
            }
            catch (Exception exc) { ExceptionHelper.LogAndShowException(exc, ExceptionHelper.ExceptionClass.Warn, "Error Occurred", "Inputs invalid, please check and retry.", MessageBoxButton.OK, MessageBoxImage.Warning); }
        }

        private void HealthAndSafetyNumberOfGuesseditemsTextBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            try
            {
                if (!(DataValidationHelper.IsTextAllowed(e.Text)))
                {
                    MessageBox.Show("Number of Guessed Items must be numeric", "Invalid Raw Score", MessageBoxButton.OK, MessageBoxImage.Warning);
                    e.Handled = true;
                }
            }
            catch (Exception exc) { ExceptionHelper.LogAndShowException(exc, ExceptionHelper.ExceptionClass.Warn, "Error Occurred", "Inputs invalid, please check and retry.", MessageBoxButton.OK, MessageBoxImage.Warning); }
        }

        private void LeisureNumberOfSkippedItemsTextBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            try
            {
                // Keystroke filter for the Leisure skipped count.
                if (!(DataValidationHelper.IsTextAllowed(e.Text)))
                {
                    MessageBox.Show("Number of Skipped Items must be numeric", "Invalid Raw Score", MessageBoxButton.OK, MessageBoxImage.Warning);
                    e.Handled = true;
                }
            }
            catch (Exception exc) { ExceptionHelper.LogAndShowException(exc, ExceptionHelper.ExceptionClass.Warn, "Error Occurred", "Inputs invalid, please check and retry.", MessageBoxButton.OK, MessageBoxImage.Warning); }
        }

        private void LeisureNumberOfGuessedItemsTextBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            try
            {
                if (!(DataValidationHelper.IsTextAllowed(e.Text)))
                {
                    MessageBox.Show("Number of Guessed Items must be numeric", "Invalid Raw Score", MessageBoxButton.OK, MessageBoxImage.Warning);
                    e.Handled = true;
                }
            }
            catch (Exception exc) { ExceptionHelper.LogAndShowException(exc, ExceptionHelper.ExceptionClass.Warn, "Error Occurred", "Inputs invalid, please check and retry.", MessageBoxButton.OK, MessageBoxImage.Warning); }
        }

        private void SelfCareNumberOfSkippedItemsTextBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            try
            {
                // Keystroke filter for the Self-Care skipped count.
                if (!(DataValidationHelper.IsTextAllowed(e.Text)))
                {
                    MessageBox.Show("Number of Skipped Items must be numeric", "Invalid Raw Score", MessageBoxButton.OK, MessageBoxImage.Warning);
                    e.Handled = true;
                }
            }
            catch (Exception exc) { ExceptionHelper.LogAndShowException(exc, ExceptionHelper.ExceptionClass.Warn, "Error Occurred", "Inputs invalid, please check and retry.", MessageBoxButton.OK, MessageBoxImage.Warning); }
        }

        private void SelfCareNumberOfGuessedItemsTextBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            try
            {
                if (!(DataValidationHelper.IsTextAllowed(e.Text)))
                {
                    MessageBox.Show("Number of Guessed Items must be numeric", "Invalid Raw Score", MessageBoxButton.OK, MessageBoxImage.Warning);
                    e.Handled = true;
                }
            }
            catch (Exception exc) { ExceptionHelper.LogAndShowException(exc, ExceptionHelper.ExceptionClass.Warn, "Error Occurred", "Inputs invalid, please check and retry.", MessageBoxButton.OK, MessageBoxImage.Warning); }
        }

        private void SelfDirectionNumberOfSkippedItemsTextBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            try
            {
                // Keystroke filter for the Self-Direction skipped count.
                if (!(DataValidationHelper.IsTextAllowed(e.Text)))
                {
                    MessageBox.Show("Number of Skipped Items must be numeric", "Invalid Raw Score", MessageBoxButton.OK, MessageBoxImage.Warning);
                    e.Handled = true;
                }
            }
            catch (Exception exc) { ExceptionHelper.LogAndShowException(exc, ExceptionHelper.ExceptionClass.Warn, "Error Occurred", "Inputs invalid, please check and retry.", MessageBoxButton.OK, MessageBoxImage.Warning); }
        }

        private void SelfDirectionNumberOfGuessedItemsTextBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            try
            {
                if (!(DataValidationHelper.IsTextAllowed(e.Text)))
                {
                    MessageBox.Show("Number of Guessed Items must be numeric", "Invalid Raw Score", MessageBoxButton.OK, MessageBoxImage.Warning);
                    e.Handled = true;
                }
            }
            catch (Exception exc) { ExceptionHelper.LogAndShowException(exc, ExceptionHelper.ExceptionClass.Warn, "Error Occurred", "Inputs invalid, please check and retry.", MessageBoxButton.OK, MessageBoxImage.Warning); }
        }

        private void SocialNumberOfSkippedItemsTextBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            try
            {
                // Keystroke filter for the Social skipped count.
                if (!(DataValidationHelper.IsTextAllowed(e.Text)))
                {
                    MessageBox.Show("Number of Skipped Items must be numeric", "Invalid Raw Score", MessageBoxButton.OK, MessageBoxImage.Warning);
                    e.Handled = true;
                }
            }
            catch (Exception exc) { ExceptionHelper.LogAndShowException(exc, ExceptionHelper.ExceptionClass.Warn, "Error Occurred", "Inputs invalid, please check and retry.", MessageBoxButton.OK, MessageBoxImage.Warning); }
        }

        private void SocialNumberOfGuessedItemsTextBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            try
            {
                if (!(DataValidationHelper.IsTextAllowed(e.Text)))
                {
                    MessageBox.Show("Number of Guessed Items must be numeric", "Invalid Raw Score", MessageBoxButton.OK, MessageBoxImage.Warning);
                    e.Handled = true;
                }
            }
            catch (Exception exc) { ExceptionHelper.LogAndShowException(exc, ExceptionHelper.ExceptionClass.Warn, "Error Occurred", "Inputs invalid, please check and retry.", MessageBoxButton.OK, MessageBoxImage.Warning); }
        }

        private void WorkMotorNumberOfSkippedItemsTextBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            try
            {
                // Keystroke filter for the work/motor skipped count, which is locked and empty
                // while employment is not a job.
                if (!(DataValidationHelper.IsTextAllowed(e.Text)))
                {
                    MessageBox.Show("Number of Skipped Items must be numeric", "Invalid Raw Score", MessageBoxButton.OK, MessageBoxImage.Warning);
                    e.Handled = true;
                }
            }
            catch (Exception exc) { ExceptionHelper.LogAndShowException(exc, ExceptionHelper.ExceptionClass.Warn, "Error Occurred", "Inputs invalid, please check and retry.", MessageBoxButton.OK, MessageBoxImage.Warning); }
        }

        private void WorkMotorNumberOfGuessedItemsTextBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            try
            {
                if (!(DataValidationHelper.IsTextAllowed(e.Text)))
                {
                    MessageBox.Show("Number of Guessed Items must be numeric", "Invalid Raw Score", MessageBoxButton.OK, MessageBoxImage.Warning);
                    e.Handled = true;
                }
            }
            catch (Exception exc) { ExceptionHelper.LogAndShowException(exc, ExceptionHelper.ExceptionClass.Warn, "Error Occurred", "Inputs invalid, please check and retry.", MessageBoxButton.OK, MessageBoxImage.Warning); }
        }
        #endregion Required UI Fields
        
        #region Set form fields valid state

        /// <summary>
        /// set the session date Month and Days form elements for valid state
        /// </summary>
        /// <param name="isValid"></param>
        private void SetAssessmentDateValidState(bool isValid = false)
        {
            // TextBox.BorderBrushProperty is Control.BorderBrushProperty reached through a
            // subclass, so ClearValue also works on these combo boxes and restores their styled
            // border. The default argument of false marks the date invalid.
            if (isValid)
            {
                AssessmentDateMonth.ClearValue(TextBox.BorderBrushProperty);
                AssessmentDateDays.ClearValue(TextBox.BorderBrushProperty);
                AssessmentDateYear.ClearValue(TextBox.BorderBrushProperty);
                AssessmentDateValidationLabel.Visibility = Visibility.Hidden;

            }
            else
            {
                AssessmentDateMonth.BorderBrush = System.Windows.Media.Brushes.Red;
                AssessmentDateDays.BorderBrush = System.Windows.Media.Brushes.Red;
                AssessmentDateYear.BorderBrush = System.Windows.Media.Brushes.Red;
                AssessmentDateValidationLabel.Visibility = Visibility.Visible;

            }
        }

        /// <summary>
        /// set the summary session date validation control for valid state
        /// </summary>
        /// <param name="isValid"></param>
        private void SetSummaryAssessmentDateValidState(bool isValid = false)
        {
            // Same pattern for the summary date combos and the summary validation label. It is
            // called from RequiredFieldsFilled and from the summary selection handlers.
            if (isValid)
            {
                SummaryAssessmentDateMonth.ClearValue(TextBox.BorderBrushProperty);
                SummaryAssessmentDateDays.ClearValue(TextBox.BorderBrushProperty);
                SummaryAssessmentDateYear.ClearValue(TextBox.BorderBrushProperty);
                SummaryAssessmentDateValidationLabel.Visibility = Visibility.Hidden;
            }
            else
            {
                SummaryAssessmentDateMonth.BorderBrush = System.Windows.Media.Brushes.Red;
                SummaryAssessmentDateDays.BorderBrush = System.Windows.Media.Brushes.Red;
                SummaryAssessmentDateYear.BorderBrush = System.Windows.Media.Brushes.Red;
                SummaryAssessmentDateValidationLabel.Visibility = Visibility.Visible;
            }
        }

        #endregion 
    }
}

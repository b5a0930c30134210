using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using Dravitec.Helpers;
using Dravitec.Models;
using Dravitec.Services;

namespace Dravitec.Views.Form
{
    /// <summary>
    /// Interaction logic for AddNewTDP25Page.xaml
    /// </summary>
    public partial class AddNewTDP25Page : Page
    {
        #region CONSTANTS
        /// <summary>
        /// Upper bounds for the ten domains. Each domain's raw-score, skipped-item and guessed-item
        /// handlers pass the same value to DataValidationHelper.IsRangeValid with a lower bound of
        /// 0. Communication and Work Motor share 78; Community Use, Home Living and Social share
        /// 72; Functional Academics and Self-Care share 75; Leisure and Self-Direction share 69;
        /// Health and Safety has 60. Changing one value changes the limit for all three boxes of
        /// that domain at once.
        /// </summary>
        const int COMM_MAX = 78;
        const int COMMUSE_MAX = 72;
        const int FA_MAX = 75;
        const int HLSL_MAX = 72;
        const int HEALTH_MAX = 60;
        const int LEISURE_MAX = 69;
        const int SELFCARE_MAX = 75;
        const int SELFDIR_MAX = 69;
        const int SOCIAL_MAX = 72;
        const int WKMO_MAX = 78;

        /// <summary>
        /// Age bounds in whole years. They are applied only in IsSaveFormValid and only to
        /// _ageYear, so months never count: a computed age of 5 years 11 months passes, while 6
        /// years 0 months or 1 year 11 months is flagged as out of range. Both bounds are inclusive
        /// because the test is _ageYear &lt; MIN_AGE or _ageYear &gt; MAX_AGE.
        /// </summary>
        const int MIN_AGE = 2;
        const int MAX_AGE = 5;

        /// <summary>
        /// Domain names handed to IsRangeValid by the Functional Academics, Work Motor and Home
        /// Living raw-score handlers; the other seven raw-score handlers pass their names as
        /// literals. The skipped and guessed handlers pass no name at all.
        /// </summary>
        const string ACADEMICS_LBL = "Functional Pre-Academics";
        const string WKMO_LBL = "Motor";
        const string HLSL_LBL = "School Living";

        #endregion

        #region Private vars
        /// <summary>
        /// Age in years and months, written as out parameters by AgeCalculationHelper.RefreshAge.
        /// RefreshAge and RequiredFieldsFilled fill them from the assessment date. IsSaveFormValid
        /// fills them from the assessment date and then, when a summary test is checked, from the
        /// summary date, so after that call they hold the summary date's age. Only RefreshAge
        /// displays them, through ClientAge, and InvalidateAge does not reset them.
        /// </summary>
        int _ageYear, _ageMonth;
        #endregion

        #region EventHandlers
        /// <summary>
        /// Raised by OnAdministrationFormCreatedEvent after a form has been inserted, and only when
        /// SaveFormButton_Click received non-null event arguments. With no subscriber, the
        /// null-conditional invoke does nothing.
        /// </summary>
        public event EventHandler AdministrationFormCreatedEvent;
        #endregion

        #region Private methods
        /// <summary>
        /// Binds three keyboard gestures to handlers on this page, each through a fresh
        /// RoutedCommand: F1 and Alt+H both run AppHelp_Click, and Alt+S runs SaveFormButton_Click.
        /// The bindings sit in the page's own CommandBindings, so they are reached only when the
        /// command routes through the page. For Alt+S the handler receives the page rather than the
        /// Save button as sender, so its isSaveButton check is false.
        /// </summary>
        private void SetHotKeys()
        {

            try
            {
                var routedCommand = new RoutedCommand();
                routedCommand.InputGestures.Add(new KeyGesture(Key.F1));
                this.CommandBindings.Add(new CommandBinding(routedCommand, new ExecutedRoutedEventHandler(AppHelp_Click)));

                routedCommand = new RoutedCommand();
                routedCommand.InputGestures.Add(new KeyGesture(Key.H, ModifierKeys.Alt));
                this.CommandBindings.Add(new CommandBinding(routedCommand, new ExecutedRoutedEventHandler(AppHelp_Click)));

                routedCommand = new RoutedCommand();
                routedCommand.InputGestures.Add(new KeyGesture(Key.S, ModifierKeys.Alt));
                this.CommandBindings.Add(new CommandBinding(routedCommand, new ExecutedRoutedEventHandler(SaveFormButton_Click)));

            }
            catch (Exception ex) { ExceptionHelper.LogAndThrowException(ex); }
        }
        /// <summary>
        /// Constructor
        /// </summary>
        public AddNewTDP25Page()
        {
            try
            {
                InitializeComponent();
                // Publishes this form's help index under the HelpIndex key of
                // Application.Current.Properties, a bag shared with the rest of the application.
                Application.Current.Properties["HelpIndex"] = ConstantsHelper.GetHelpEnumValue(ConstantsHelper.HelpIndex.AddEditFormTDP25);
                SetHotKeys(); // Set hotkeys

                // Fills the year, month and day combos and preselects today. The month text is the
                // full month name from the MMMM format, which follows the current culture. The day
                // list is built from AssessmentDateMonth.SelectedIndex, so the month has to be set
                // before SetupDayDateControlItems runs, or the days would be built for the wrong
                // month.
                DateControlHelper.SetupYearDateControlItems(ref AssessmentDateYear, false);
                DateTime dateTimeNow = DateTime.Today;
                AssessmentDateYear.Text = dateTimeNow.Year.ToString();
                DateControlHelper.SetupMonthDateControlItems(ref AssessmentDateMonth);
                AssessmentDateMonth.Text = dateTimeNow.ToString("MMMM");
                DateControlHelper.SetupDayDateControlItems(ref AssessmentDateDays, AssessmentDateMonth.SelectedIndex);
                AssessmentDateDays.Text = dateTimeNow.Day.ToString();
                // Enables the day and year combos explicitly. Outside the constructor,
                // EnableAssessmentDateFields unlocks them only in cascade: days after a month is
                // chosen, and year after a day is chosen.
                AssessmentDateDays.IsEnabled = true;
                AssessmentDateYear.IsEnabled = true;

                // Summary Statement dates have to be the same as the Assessment date
                DateControlHelper.SetupYearDateControlItems(ref SummaryAssessmentDateYear, false);
                SummaryAssessmentDateYear.Text = AssessmentDateYear.Text;
                DateControlHelper.SetupMonthDateControlItems(ref SummaryAssessmentDateMonth);
                SummaryAssessmentDateMonth.Text = AssessmentDateMonth.Text;
                // The summary day list is built from the summary month's own index, which follows
                // the assessment month only because its text was copied on the line above.
                DateControlHelper.SetupDayDateControlItems(ref SummaryAssessmentDateDays, SummaryAssessmentDateMonth.SelectedIndex);
                SummaryAssessmentDateDays.Text = AssessmentDateDays.Text;
                SummaryAssessmentDateDays.IsEnabled = true;
                SummaryAssessmentDateYear.IsEnabled = true;

                // Put focus in the Title field
                TitleTextBox.Focus();
                // Removes any locally set border brush so the first-name box starts with its
                // styled border rather than a validation colour.
                FirstNameTextBox.ClearValue(Control.BorderBrushProperty);
                // Computes the initial age from today's preselected date and marks the date valid
                // or invalid. This has to follow the combo setup because RefreshAge reads the
                // combos' selected indices and values.
                RefreshAge();
            }
            catch (Exception ex) { ExceptionHelper.LogAndThrowException(ex); }


        }

        /// <summary>
        /// Notifies subscribers that a form was saved. An exception from a subscriber goes to
        /// ExceptionHelper.LogAndThrowException. If that helper rethrows, SaveFormButton_Click's
        /// catch receives the exception after the insert has already run.
        /// </summary>
        protected void OnAdministrationFormCreatedEvent()
        {
            try
            {
                AdministrationFormCreatedEvent?.Invoke(this, EventArgs.Empty);
            }
            catch (Exception ex) { ExceptionHelper.LogAndThrowException(ex); }
        }

        /// <summary>
        /// Calculate the child's age from the selected assessment date.
        /// </summary>
        private void RefreshAge()
        {
            try
            {
                // Does nothing unless month, year and day all have an index above 0; index 0 is
                // treated as "no choice" throughout this page. In that case the displayed age and
                // the date's valid state keep their previous values. The month is passed as its
                // index string, while year and day pass their SelectedValue strings.
                if (AssessmentDateMonth.SelectedIndex > 0 && AssessmentDateYear.SelectedIndex > 0 && AssessmentDateDays.SelectedIndex > 0)
                {
                    var selectedValueMonth = AssessmentDateMonth.SelectedIndex.ToString();
                    var selectedValueYear = AssessmentDateYear.SelectedValue.ToString();
                    var selectedValueDays = AssessmentDateDays.SelectedValue.ToString();

                    // The trailing false is passed here, while RequiredFieldsFilled passes true
                    // and IsSaveFormValid uses the helper's default. Both out values land in the
                    // shared _ageYear and _ageMonth fields. The date counts as valid only if this
                    // call and validateAgeDate both return true.
                    bool isAgeValid = AgeCalculationHelper.RefreshAge(selectedValueMonth, selectedValueYear, selectedValueDays, out _ageYear, out _ageMonth, false);
                    // The age text is written even when the date fails validation, so the computed
                    // age is shown beside red date fields. SetAssessmentDateValidState then paints
                    // the date red or clears it.
                    isAgeValid = isAgeValid && AgeCalculationHelper.validateAgeDate(selectedValueDays, selectedValueYear, selectedValueMonth);                    ClientAge.Text = AgeCalculationHelper.GetAgeText(_ageYear, _ageMonth);
                    SetAssessmentDateValidState(isAgeValid);
                    bool isSummaryStmtSelected;
                    // Hands the age and the four summary radio buttons to FormValidationHelper,
                    // which receives them by reference. When its out flag comes back true, the
                    // None handler is run directly with null arguments. That handler disables the
                    // summary options, hides the summary labels and clears FSIQ.
                    FormValidationHelper.ValidateSummaryStatementTest(_ageYear, _ageMonth, ref SummaryStmtNone, ref SummaryStmtWPPSI4,
                        ref SummaryStmtWISC5, ref SummaryStmtWAIS4, out isSummaryStmtSelected);
                    if(isSummaryStmtSelected)
                        SummaryStmtNone_Click(null, null);
                }
            }
            catch (Exception ex) { ExceptionHelper.LogAndThrowException(ex); }
        }

        /// <summary>
        /// Resets only the visible age text. _ageYear, _ageMonth and the date border state are left
        /// untouched. The date handlers call this when the part they handle goes back to index 0.
        /// </summary>
        private void InvalidateAge()
        {
            try
            {
                ClientAge.Text = "0 years 0 months";
            }
            catch (Exception ex) { ExceptionHelper.LogAndThrowException(ex); }
        }
        #endregion

        #region Public methods
        /// <summary>
        /// Copies the page's controls into a new AdministrationFormModel without validating them;
        /// SaveFormButton_Click runs RequiredFieldsFilled and IsSaveFormValid first. Any exception
        /// turns the whole result into null after the message is logged. Examples are a missing
        /// FormID property (ToString on null throws), non-numeric year or day text, or a day that
        /// does not exist in the chosen month. SaveFormButton_Click treats that null as a failed
        /// save.
        /// </summary>
        public AdministrationFormModel CreateModelFromView()
        {
            AdministrationFormModel result = null;
            try
            {
                result = new AdministrationFormModel();
                // Convert.ToInt32 returns 0 when the AdministrationID key is absent and the
                // indexer yields null, so a missing ID does not throw here, unlike FormID on the
                // next line.
                result.AdministrationID = Convert.ToInt32(Application.Current.Properties["AdministrationID"]);
                result.FormID = Application.Current.Properties["FormID"].ToString();
                result.Title = TitleTextBox.Text;
                // The month number is the combo's SelectedIndex, because index 0 is the empty
                // choice. With year text 2024, month index 3 and day text 15, this builds 15 March
                // 2024. Year and day come from the combo text, so both must parse as integers.
                result.AssessmentDate = new DateTime(Convert.ToInt32(AssessmentDateYear.Text),
                    AssessmentDateMonth.SelectedIndex, Convert.ToInt32(AssessmentDateDays.Text));
                result.School = SchoolTextBox.Text;
                result.City = CityTextBox.Text;
                result.State = StateComboBox.Text;
                // IsChecked is a nullable bool and is copied unconverted, so an indeterminate
                // checkbox state reaches the model unchanged.
                result.AnyDisablingConditions = AnyDisablingConditionsCheckBox.IsChecked;
                result.AnyDisablingConditionsDescription = AnyDisablingConditionsDescriptionTextBox.Text;

                result.RaterFirstName = FirstNameTextBox.Text;
                result.RaterLastName = LastNameTextBox.Text;
                // localInt is reused for every optional number. A failed parse of empty or
                // non-numeric text skips the assignment, so the model keeps whatever default its
                // property starts with, rather than receiving the 0 that TryParse leaves in
                // localInt.
                int localInt;
                if (Int32.TryParse(NumberOfYearsAsTeacherTextBox.Text, out localInt))
                {
                    result.NumberOfYearsAsTeacher = localInt;
                }
                result.TeacherDurationToTheChild = DurationAsChildsTeacherTextBox.Text;
                result.RelationshipToClient = RelationshipToTheIndividualComboBox.Text;
                result.RelationshipToClientDescription = RelationshipToTheIndividualDescriptionTextBox.Text;

                // Item Responses information
                if (Int32.TryParse(CommunicationRawScoreTextBox.Text, out localInt))
                {
                    result.CommunicationRawScore = localInt;
                }
                if (Int32.TryParse(CommunicationNumberOfSkippedItemsTextBox.Text, out localInt))
                {
                    result.CommunicationNumberOfSkippedItems = localInt;
                }
                if (Int32.TryParse(CommunicationNumberOfGuessedItemsTextBox.Text, out localInt))
                {
                    result.CommunicationNumberOfGuessedItems = localInt;
                }
                // Every domain follows the same raw, skipped and guessed pattern. The range
                // handlers empty out-of-range text while typing, so an emptied box leaves the
                // corresponding model field at its default.
                if (Int32.TryParse(CommunityUseRawScoreTextBox.Text, out localInt))
                {
                    result.CommunityUseRawScore = localInt;
                }
                if (Int32.TryParse(CommunityUseNumberOfSkippedItemsTextBox.Text, out localInt))
                {
                    result.CommunityUseNumberOfSkippedItems = localInt;
                }
                if (Int32.TryParse(CommunityUseNumberOfGuessedItemsTextBox.Text, out localInt))
                {
                    result.CommunityUseNumberOfGuessedItems = localInt;
                }
                if (Int32.TryParse(FunctionalAcademicsRawScoreTextBox.Text, out localInt))
                {
                    result.FunctionalAcademicsRawScore = localInt;
                }
                if (Int32.TryParse(FunctionalAcademicsNumberOfSkippedItemsTextBox.Text, out localInt))
                {
                    result.FunctionalAcademicsNumberOfSkippedItems = localInt;
                }
                if (Int32.TryParse(FunctionalAcademicsNumberOfGuessedItemsTextBox.Text, out localInt))
                {
                    result.FunctionalAcademicsNumberOfGuessedItems = localInt;
                }
                
                if (Int32.TryParse(HomeLivingRawScoreTextBox.Text, out localInt))
                {
                    result.HomeLivingRawScore = localInt;
                }
                if (Int32.TryParse(HomeLivingNumberOfSkippedItemsTextBox.Text, out localInt))
                {
                    result.HomeLivingNumberOfSkippedItems = localInt;
                }
                if (Int32.TryParse(HomeLivingNumberOfGuessedItemsTextBox.Text, out localInt))
                {
                    result.HomeLivingNumberOfGuessedItems = localInt;
                }
                if (Int32.TryParse(HealthAndSafetyRawScoreTextBox.Text, out localInt))
                {
                    result.HealthAndSafetyRawScore = localInt;
                }
                if (Int32.TryParse(HealthAndSafetyNumberOfSkippedItemsTextBox.Text, out localInt))
                {
                    result.HealthAndSafetyNumberOfSkippedItems = localInt;
                }
                if (Int32.TryParse(HealthAndSafetyNumberOfGuessedItemsTextBox.Text, out localInt))
                {
                    result.HealthAndSafetyNumberOfGuessedItems = localInt;
                }
                if (Int32.TryParse(LeisureRawScoreTextBox.Text, out localInt))
                {
                    result.LeisureRawScore = localInt;
                }
                if (Int32.TryParse(LeisureNumberOfSkippedItemsTextBox.Text, out localInt))
                {
                    result.LeisureNumberOfSkippedItems = localInt;
                }
                if (Int32.TryParse(LeisureNumberOfGuessedItemsTextBox.Text, out localInt))
                {
                    result.LeisureNumberOfGuessedItems = localInt;
                }
                if (Int32.TryParse(SelfCareRawScoreTextBox.Text, out localInt))
                {
                    result.SelfCareRawScore = localInt;
                }
                if (Int32.TryParse(SelfCareNumberOfSkippedItemsTextBox.Text, out localInt))
                {
                    result.SelfCareNumberOfSkippedItems = localInt;
                }
                if (Int32.TryParse(SelfCareNumberOfGuessedItemsTextBox.Text, out localInt))
                {
                    result.SelfCareNumberOfGuessedItems = localInt;
                }
                if (Int32.TryParse(SelfDirectionRawScoreTextBox.Text, out localInt))
                {
                    result.SelfDirectionRawScore = localInt;
                }
                if (Int32.TryParse(SelfDirectionNumberOfSkippedItemsTextBox.Text, out localInt))
                {
                    result.SelfDirectionNumberOfSkippedItems = localInt;
                }
                if (Int32.TryParse(SelfDirectionNumberOfGuessedItemsTextBox.Text, out localInt))
                {
                    result.SelfDirectionNumberOfGuessedItems = localInt;
                }

                if (Int32.TryParse(SocialRawScoreTextBox.Text, out localInt))
                {
                    result.SocialRawScore = localInt;
                }
                if (Int32.TryParse(SocialNumberOfSkippedItemsTextBox.Text, out localInt))
                {
                    result.SocialNumberOfSkippedItems = localInt;
                }
                if (Int32.TryParse(SocialNumberOfGuessedItemsTextBox.Text, out localInt))
                {
                    result.SocialNumberOfGuessedItems = localInt;
                }
                // The Work Motor boxes fill the model's Motor properties; the mapping is one to
                // one despite the differing names.
                if (Int32.TryParse(WorkMotorRawScoreTextBox.Text, out localInt))
                {
                    result.MotorRawScore = localInt;
                }
                if (Int32.TryParse(WorkMotorNumberOfSkippedItemsTextBox.Text, out localInt))
                {
                    result.MotorNumberOfSkippedItems = localInt;
                }
                if (Int32.TryParse(WorkMotorNumberOfGuessedItemsTextBox.Text, out localInt))
                {
                    result.MotorNumberOfGuessedItems = localInt;
                }
                // The radio buttons are tested in order, so 90 wins if both were somehow checked.
                // With neither checked, ConfidenceInterval keeps the model's default.
                if (ConfidenceInterval90.IsChecked == true)
                {
                    result.ConfidenceInterval = 90;
                }
                else if (ConfidenceInterval95.IsChecked == true)
                {
                    result.ConfidenceInterval = 95;
                }
                // The comparison group is the checked radio button's Tag converted to text. A null
                // Tag on the checked button throws, and the whole result becomes null.
                if (ComparisonGroupGACMeanRadioButton.IsChecked == true)
                {
                    result.ComparisonGroup = ComparisonGroupGACMeanRadioButton.Tag.ToString();
                }
                else if (ComparisonGroupDomainMeansRadioButton.IsChecked == true)
                {
                    result.ComparisonGroup = ComparisonGroupDomainMeansRadioButton.Tag.ToString();
                }
                result.ReasonForReferral = ReasonForReferralTextBox.Text;


                // Built even when no summary test is chosen. The summary year and day text must
                // therefore still parse and form a real date with the summary month index, or the
                // save fails with a null model.
                result.SummaryAssessmentDate = new DateTime(Convert.ToInt32(SummaryAssessmentDateYear.Text),
                    SummaryAssessmentDateMonth.SelectedIndex, Convert.ToInt32(SummaryAssessmentDateDays.Text));

                // If more than one test were checked, WPPSI-IV takes precedence over WISC-V, and
                // WISC-V over WAIS-IV. FSIQ is read only when one of the three is checked, and an
                // unparsable FSIQ leaves the model's default.
                if (SummaryStmtWPPSI4.IsChecked == true || SummaryStmtWISC5.IsChecked == true || SummaryStmtWAIS4.IsChecked == true)
                {
                    if (SummaryStmtWPPSI4.IsChecked == true)
                    {
                        result.AdditionalSummary = "WPPSI-IV";
                    }
                    else if (SummaryStmtWISC5.IsChecked == true)
                    {
                        result.AdditionalSummary = "WISC-V";
                    }
                    else if (SummaryStmtWAIS4.IsChecked == true)
                    {
                        result.AdditionalSummary = "WAIS-IV";
                    }
                    if (Int32.TryParse(FSIQText.Text, out localInt))
                    {
                        result.FSIQ = localInt;
                    }
                }
                else
                {
                    // With no test checked, the summary is recorded as the literal None and any
                    // FSIQ text is ignored.
                    result.AdditionalSummary = "None";
                }

            }
            catch (Exception ex)
            {
                // Only the message is logged. The caller sees null and throws its own generic
                // exception, so the specific cause appears only in this log entry.
                ExceptionHelper.LogException(ex.Message);
                result = null;
            }
            return result;
        }
        /// <summary>
        /// Save the administration form
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void SaveFormButton_Click(object sender, RoutedEventArgs e)
        {
            // The previous cursor is restored after the try/catch, so it reverts both after a
            // completed save and after an error the catch has handled.
            var prevCursor = Cursor;
            Cursor = Cursors.Wait;
            try
            {
                // These flags will show missing required fields for all the sections on the form
                bool isFormClosed = Application.Current.Properties["FormCloseClick"] != null &&
                    Convert.ToBoolean(Application.Current.Properties["FormCloseClick"]);
                // isFormClosed reads the shared FormCloseClick flag and treats a missing key as
                // false. isSaveButton is true only for a Button named SaveButton. A null sender
                // makes GetType throw into the catch. The Alt+S binding passes the page, so
                // isSaveButton is false on that path.
                bool isSaveButton = sender.GetType() == typeof(Button) && ((Button)sender).Name == "SaveButton";
                // RequiredFieldsFilled runs with isSaveClick false and repaints every required
                // field. Only if it passes does IsSaveFormValid run, and it shows its message only
                // when the form is closing or the Save button was clicked. An Alt+S save that
                // fails the date, age or FSIQ checks therefore stops without that message.
                if (RequiredFieldsFilled())
                {

                    // These flags will show missing required fields for all the sections on the form
                    if (IsSaveFormValid((isFormClosed || isSaveButton)))
                    {
                        // Get Data model from views data
                        var model = CreateModelFromView();
                        // CreateModelFromView returns null after logging. Throwing here sends that
                        // case to the same catch and error dialog as a failed insert.
                        if (model == null)
                        {
                            throw new Exception();
                        }
                        AdministrationFormService service = new AdministrationFormService();
                        service.InsertAdministrationForm(model);
                        // SavedNewForm is set in the shared property bag before the event is
                        // raised, so subscribers already see it as true.
                        Application.Current.Properties["SavedNewForm"] = true;
                        // Real clicks and the Alt+S binding both supply arguments. A caller
                        // passing null still saves but raises no AdministrationFormCreatedEvent.
                        if (e != null)
                        {
                            OnAdministrationFormCreatedEvent();
                        }
                    }
                    
                }
                else
                {
                    // Reached when a required field is empty or the assessment or summary date
                    // fails. RequiredFieldsFilled has already painted the offending fields red and
                    // shown their labels.
                    FormValidationHelper.ShowRequiredValidationErrorMessage();
                }
                
            }
            catch (Exception ex) { 
                // Every failure in the try block, including the null-model case and a failing
                // insert, shows the same generic retry message; the details go only to
                // ExceptionHelper's log.
                ExceptionHelper.LogAndShowException(ex, ExceptionHelper.ExceptionClass.Invalid, 
                    null, "Error occurred while saving form, please retry.", MessageBoxButton.OK);
            }
            // Cleared whenever the method gets this far, so a set FormCloseClick flag affects only
            // the save attempt that read it.
            Application.Current.Properties["FormCloseClick"] = false;
            Cursor = prevCursor;
        }

        /// <summary>
        /// Target of the F1 and Alt+H bindings. It passes 0 to AppHelpClicked; the form's own help
        /// index was stored under HelpIndex by the constructor.
        /// </summary>
        private void AppHelp_Click(object sender, RoutedEventArgs e)
        {
            ConstantsHelper.AppHelpClicked(0);
        }


        #endregion

        #region Events
        /// <summary>
        /// Age fields GotFocus event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void AssessmentDate_GotFocus(object sender, RoutedEventArgs e)
        {
            try
            {
                // Re-applies the cascade each time a date combo gains focus, keeping days locked
                // until a month is chosen and year locked until a day is chosen. A failure shows
                // an "Invalid age" dialog.
                EnableAssessmentDateFields();
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndShowException(ex, ExceptionHelper.ExceptionClass.Invalid, null,
                     "Invalid age", MessageBoxButton.OK);
            }
        }
        /// <summary>
        /// Age fields LostFocus event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void AssessmentDate_LostFocus(object sender, RoutedEventArgs e)
        {
            try
            {
                // Resets two shared message flags to false each time a date combo loses focus. A
                // failure here is only logged, with no dialog, unlike the GotFocus handler.
                Application.Current.Properties["ShowFormInvalidAssessDateDobMsg"] = false;
                Application.Current.Properties["ShowFormInvalidAssessDateMsg"] = false;
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogException(ex.Message);
            }
        }

        /// <summary>
        /// Occurs when [selected months drop]
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void AssessmentDateMonth_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                // Everything is skipped while AssessmentDateDays is still null. That can happen
                // when the month combo raises this event before the days combo has been created
                // during InitializeComponent.
                if (AssessmentDateDays != null)
                {
                    // The day index is remembered because clearing and refilling the list drops
                    // the selection. If the old index no longer fits the new list, it falls back
                    // to 0, the empty choice: a list of 29 items holds indices up to 28, so a
                    // remembered 30 becomes 0 while 15 stays 15.
                    int daySelected = AssessmentDateDays.SelectedIndex;

                    AssessmentDateDays.Items.Clear();
                    DateControlHelper.SetupDayDateControlItems(ref AssessmentDateDays, AssessmentDateMonth.SelectedIndex);
                    AssessmentDateDays.SelectedIndex = (daySelected >= AssessmentDateDays.Items.Count) ? 0 : daySelected;

                    // The age is recomputed only when all three parts are chosen, and choosing the
                    // empty month shows a zero age instead. Any other partial state, such as a
                    // month with no day, leaves the previous age text in place.
                    if (AssessmentDateYear.SelectedIndex > 0 && AssessmentDateMonth.SelectedIndex > 0 && AssessmentDateDays.SelectedIndex > 0)
                    {
                        RefreshAge();
                    }
                    else if(AssessmentDateMonth.SelectedIndex < 1)
                    {
                        InvalidateAge();
                    }
                    // Only the Save button's foreground is repainted here, from its current
                    // IsEnabled; unlike the day and year handlers, this handler does not call
                    // RequiredFieldsFilled.
                    SaveButton.Foreground = SaveButton.IsEnabled ? Brushes.White : Brushes.Gray;
                    EnableAssessmentDateFields();
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndShowException(ex, ExceptionHelper.ExceptionClass.Invalid, null,
                 "Invalid age", MessageBoxButton.OK);
            }
        }
        /// <summary>
        /// Occurs when [selected days drop]
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void AssessmentDateDays_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                // Year is unlocked first, but EnableAssessmentDateFields at the end sets it again
                // from whether a day is chosen, so its final state follows the day index.
                AssessmentDateYear.IsEnabled = true;
                if (AssessmentDateYear.SelectedIndex > 0 && AssessmentDateMonth.SelectedIndex > 0 && AssessmentDateDays.SelectedIndex > 0)
                {
                    RefreshAge();
                }
                else if(AssessmentDateDays.SelectedIndex < 1)
                {
                    // The false set here is overwritten by RequiredFieldsFilled two statements
                    // later. That call also fails when the day index is 0, or throws into its own
                    // catch when nothing is selected, so Save ends up disabled either way.
                    SaveButton.IsEnabled = false;
                    InvalidateAge();
                }
                SaveButton.IsEnabled = RequiredFieldsFilled();
                SaveButton.Foreground = SaveButton.IsEnabled ? Brushes.White : Brushes.Gray;
                EnableAssessmentDateFields();
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndShowException(ex, ExceptionHelper.ExceptionClass.Invalid, null,
                 "Invalid age", MessageBoxButton.OK);
            }
        }

        /// <summary>
        /// Enable/Disable age fields based on valid age controls
        /// </summary>
        private void EnableAssessmentDateFields()
        {
            try
            {
                // A strict cascade: days unlock once a month index above 0 is chosen, and year
                // unlocks once a day index above 0 is chosen. Going back to the empty month
                // disables days, while the year's state stays tied only to the day selection.
                AssessmentDateDays.IsEnabled = AssessmentDateMonth.SelectedIndex > 0;
                AssessmentDateYear.IsEnabled = AssessmentDateDays.SelectedIndex > 0;
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndShowException(ex, ExceptionHelper.ExceptionClass.Invalid, null,
                 "Invalid age", MessageBoxButton.OK);
            }
        }
        /// <summary>
        /// Occurs when [selected year changed?]
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void AssessmentDateYear_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                // Same pattern as the day handler: a full date recomputes the age, the empty year
                // resets the age text, and Save is then re-evaluated from all required fields.
                if (AssessmentDateYear.SelectedIndex > 0 && AssessmentDateMonth.SelectedIndex > 0 && AssessmentDateDays.SelectedIndex > 0)
                {
                    RefreshAge();
                }
                else if(AssessmentDateYear.SelectedIndex < 1)
                {
                    InvalidateAge();
                }
                SaveButton.IsEnabled = RequiredFieldsFilled();
                SaveButton.Foreground = SaveButton.IsEnabled ? Brushes.White : Brushes.Gray;
                EnableAssessmentDateFields();
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndShowException(ex, ExceptionHelper.ExceptionClass.Invalid,null,
                 "Invalid age", MessageBoxButton.OK);
            }
        }


        /// <summary>
        /// LostFocus and TextChanged run the same check, so Save reacts on every keystroke and
        /// again when the box is left.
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
        /// A blank or whitespace-only title paints the box red and disables Save without calling
        /// RequiredFieldsFilled. Otherwise RequiredFieldsFilled decides Save and repaints every
        /// required field, this one included. In both cases the Save text is white when enabled and
        /// gray when not.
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
                    SaveButton.IsEnabled = RequiredFieldsFilled();
                }
                SaveButton.Foreground = SaveButton.IsEnabled ? Brushes.White : Brushes.Gray;
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogException(ex.Message + "-inputting text");
            }
        }

        /// <summary>
        /// Sets an explicit black border while editing. It stays until RequiredFieldsFilled clears
        /// it or TitleValidate paints it red.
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
        /// Checks every required field, paints each one red or clears it, and returns true only if
        /// all pass. It never stops early, so one call refreshes the marks on the title, the rater
        /// first name, the assessment date and, when a summary test is checked, the summary date
        /// and FSIQ. It also writes _ageYear and _ageMonth, and most handlers use its result to set
        /// SaveButton.IsEnabled. An exception is logged and counts as not filled, leaving later
        /// fields' marks unchanged.
        /// </summary>
        public bool RequiredFieldsFilled(bool isSaveClick = false)
        {
            bool result = true;
            try
            {
                if (String.IsNullOrEmpty(TitleTextBox.Text.Trim()))
                {
                    TitleTextBox.BorderBrush = Brushes.Red;
                    result = false;
                }
                else
                {
                    // ClearValue removes the local red brush so the style's border shows again,
                    // rather than setting a fixed colour.
                    TitleTextBox.ClearValue(Control.BorderBrushProperty);
                }

                if (String.IsNullOrEmpty(FirstNameTextBox.Text.Trim()))
                {
                    FirstNameTextBox.BorderBrush = Brushes.Red;
                    result = false;
                }
                else
                {
                    FirstNameTextBox.ClearValue(Control.BorderBrushProperty);
                }
                // These are read before the index checks below. If a combo has no selected item at
                // all, its SelectedValue is null, ToString throws, and the catch returns false.
                var selectedValueMonth = AssessmentDateMonth.SelectedIndex.ToString();
                var selectedValueYear = AssessmentDateYear.SelectedValue.ToString();
                var selectedValueDays = AssessmentDateDays.SelectedValue.ToString();

                bool hasInvalidDate = false;
                // Evaluated left to right with short-circuiting: an index of 0 or less skips both
                // helper calls, so the age fields are written only when all three parts are
                // chosen. The age helper gets true as its trailing flag here, and validateAgeDate
                // receives isSaveClick.
                if ((AssessmentDateYear.SelectedIndex <= 0) || AssessmentDateMonth.SelectedIndex <= 0 || AssessmentDateDays.SelectedIndex <= 0 ||
                    !AgeCalculationHelper.RefreshAge(selectedValueMonth, selectedValueYear, selectedValueDays, out _ageYear, out _ageMonth, true) ||
                    !AgeCalculationHelper.validateAgeDate(selectedValueDays, selectedValueYear, selectedValueMonth, isSaveClick))
                {
                    SetAssessmentDateValidState();
                    result = false;
                    // Remembered so that the summary date check below receives isSaveClick only
                    // when the assessment date has passed.
                    hasInvalidDate = true;
                }
                else
                {
                    SetAssessmentDateValidState(true);
                }

                // Hidden on every call and shown again only by SetSummaryAssessmentDateValidState
                // when a checked summary test has a bad date. Unchecking all tests therefore also
                // hides a stale message.
                SummaryAssessmentDateValidationLabel.Visibility = Visibility.Hidden;
                // Value on a nullable IsChecked throws for an indeterminate radio button, and the
                // catch turns that into false.
                if (SummaryStmtWAIS4.IsChecked.Value || SummaryStmtWISC5.IsChecked.Value || SummaryStmtWPPSI4.IsChecked.Value)
                {
                    // Unlike the assessment date, the summary month goes to validateAgeDate as the
                    // selected item's text content rather than its index. The selected item must
                    // be a ComboBoxItem, or the cast yields null and reading Content throws.
                    selectedValueMonth = (SummaryAssessmentDateMonth.SelectedItem as ComboBoxItem).Content.ToString();
                    selectedValueYear = SummaryAssessmentDateYear.SelectedValue.ToString();
                    selectedValueDays = SummaryAssessmentDateDays.SelectedValue.ToString();

                    if ((SummaryAssessmentDateYear.SelectedIndex <= 0) || SummaryAssessmentDateMonth.SelectedIndex <= 0 ||
                        SummaryAssessmentDateDays.SelectedIndex <= 0 || !AgeCalculationHelper.validateAgeDate(selectedValueDays,
                        selectedValueYear, selectedValueMonth, isSaveClick && !hasInvalidDate))
                    {
                        SetSummaryAssessmentDateValidState();
                        result = false;
                    }
                    else
                    {
                        SetSummaryAssessmentDateValidState(true);
                    }

                    // FSIQ is required only while a summary test is checked. Only emptiness is
                    // tested here; FSIQValidate judges the value itself.
                    if (String.IsNullOrEmpty(FSIQText.Text.Trim()))
                    {
                        FSIQValidationLabel.Visibility = Visibility.Visible;
                        FSIQText.BorderBrush = Brushes.Red;
                        result = false;
                    }
                    else
                    {
                        FSIQValidationLabel.Visibility = Visibility.Hidden;
                        FSIQText.ClearValue(Control.BorderBrushProperty);
                    }

                }

            }
            catch (Exception ex)
            {
                ExceptionHelper.LogException(ex.Message);
                result = false;
            }
            return result;
        }

        /// <summary>
        /// Second validation stage, run by SaveFormButton_Click after RequiredFieldsFilled. It
        /// rechecks the assessment date and age range and, when a summary test is checked, the
        /// summary date and FSIQ. It collects the names of failing parts into one comma-separated
        /// list for FormValidationHelper.ShowValidationMsg. With showMsg false no message appears,
        /// but labels are still shown and fields painted. Any exception is logged and counts as
        /// invalid.
        /// </summary>
        public bool IsSaveFormValid(bool showMsg = true)
        {
            bool result = true;
            try
            {
                string subjectFields = string.Empty;
                bool isAgeOutOfRange = false;
                bool isAssessmentDateObviouslyInvalid = false;
                bool isSummaryAssessmentDateObviouslyInvalid = false;

                //Validate Assessment date
                var selectedValueMonth = AssessmentDateMonth.SelectedIndex.ToString();
                // Same string forms as elsewhere: month as its index, year and day as
                // SelectedValue. A missing selection makes ToString throw, and the method returns
                // false.
                var selectedValueYear = AssessmentDateYear.SelectedValue.ToString();
                var selectedValueDays = AssessmentDateDays.SelectedValue.ToString();


                // Validate date, and then age
                bool isValidDate = AgeCalculationHelper.RefreshAge(selectedValueMonth, selectedValueYear, selectedValueDays, out _ageYear, out _ageMonth);
                // The helper runs with its default trailing argument here, and its out values are
                // what the age range test below reads.
                isValidDate = isValidDate && AgeCalculationHelper.validateAgeDate(selectedValueDays, selectedValueYear, selectedValueMonth);
                
                if (isValidDate)
                {
                     // Only the year count is compared. With MIN_AGE 2 and MAX_AGE 5, ages from 2
                     // years 0 months through 5 years 11 months pass. An invalid date skips this
                     // test and sets the other flag instead, so the two flags are never both true.
                     if (_ageYear < MIN_AGE || _ageYear > MAX_AGE)
                        isAgeOutOfRange = true;
                }
                else
                {
                     isAssessmentDateObviouslyInvalid = true;
                }
                if (isAgeOutOfRange || isAssessmentDateObviouslyInvalid)
                {
                    SetAssessmentDateValidState();
                    // A separator is added only when the list already holds a name, so failures on
                    // the assessment date and on FSIQ produce the text "Assessment Date, FSIQ".
                    subjectFields += string.IsNullOrEmpty(subjectFields) ? string.Empty : ", ";
                    subjectFields += "Assessment Date";
                    result = false;
                }

                // Validate Summary statement Fields
                // only validate if checked
                string summarySelectedValueMonth = null;
                string summarySelectedValueYear = null;
                string summarySelectedValueDays = null;
                // The summary checks run only with a test checked. With None selected, the three
                // summary strings stay null when they are passed to ShowValidationMsg.
                if (SummaryStmtWAIS4.IsChecked.Value || SummaryStmtWISC5.IsChecked.Value || SummaryStmtWPPSI4.IsChecked.Value)
                {
                    summarySelectedValueMonth = SummaryAssessmentDateMonth.SelectedIndex.ToString();
                    summarySelectedValueYear = SummaryAssessmentDateYear.SelectedValue.ToString();
                    summarySelectedValueDays = SummaryAssessmentDateDays.SelectedValue.ToString();

                    // This call writes the summary date's age into _ageYear and _ageMonth,
                    // replacing the assessment age. The range test has already run, so its result
                    // is unaffected.
                    if (!AgeCalculationHelper.RefreshAge(summarySelectedValueMonth, summarySelectedValueYear, summarySelectedValueDays, out _ageYear, out _ageMonth)
                        || !AgeCalculationHelper.validateAgeDate(summarySelectedValueDays, summarySelectedValueYear, summarySelectedValueMonth))
                    {
                        isSummaryAssessmentDateObviouslyInvalid = true;
                        // Shows the summary label but, unlike the assessment date branch, does not
                        // paint the summary combos red.
                        SummaryAssessmentDateValidationLabel.Visibility = Visibility.Visible;
                        subjectFields += string.IsNullOrEmpty(subjectFields) ? string.Empty : ", ";
                        subjectFields += "Summary AssessmentXDate";
                        result = false;
                    }

                    // FSIQValidate judges the value against the checked test. On failure it also
                    // empties FSIQText and re-evaluates the Save button, so an invalid FSIQ is
                    // gone from the box after this call.
                    if (!FSIQValidate())
                    {
                        FSIQValidationLabel.Visibility = Visibility.Visible;
                        subjectFields += string.IsNullOrEmpty(subjectFields) ? string.Empty : ", ";
                        subjectFields += "FSIQ";
                        result = false;
                    }
                }

                if (!result)
                {
                    if (showMsg)
                    {
                        FormValidationHelper.ShowValidationMsg(subjectFields, isAgeOutOfRange, isAssessmentDateObviouslyInvalid, selectedValueMonth,
                          selectedValueDays, selectedValueYear, isSummaryAssessmentDateObviouslyInvalid, summarySelectedValueMonth, summarySelectedValueDays, summarySelectedValueYear);
                    }
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogException(ex.Message + "-Invalid form error");
                result = false;
            }
            return result;
        }

        #region Demographic Fields
        /// <summary>
        /// Handles both checking and unchecking. The description box is enabled only while the box
        /// is checked, and its text is emptied on every change, so re-checking starts blank. A
        /// sender that is not a CheckBox, or a null IsChecked, throws and is only logged.
        /// </summary>
        private void AnyDisablingConditionsCheckBox_Changed(object sender, RoutedEventArgs e)
        {
            try
            {
                var checkBox = sender as CheckBox;
                AnyDisablingConditionsDescriptionTextBox.IsEnabled = checkBox.IsChecked.Value;
                AnyDisablingConditionsDescriptionTextBox.Text = string.Empty;
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogException(ex.Message + "-inputting disab cond");
            }
        }
        #endregion

        #region Rater Fields
        /// <summary>
        /// The same pair of triggers as the title box, so Save tracks the first name on every
        /// keystroke and again when the box is left.
        /// </summary>
        private void FirstNameTextBox_LostFocus(object sender, RoutedEventArgs e)
        {
            FirstNameValidate();
        }
        
        private void FirstNameTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            FirstNameValidate();
        }

        /// <summary>
        /// Mirrors TitleValidate for the rater first name: blank text disables Save outright, and
        /// otherwise RequiredFieldsFilled decides and repaints all required fields.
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
                    SaveButton.IsEnabled = RequiredFieldsFilled();
                }
                SaveButton.Foreground = SaveButton.IsEnabled ? Brushes.White : Brushes.Gray;
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogException(ex.Message + "-inputting text");
            }
        }


        /// <summary>
        /// Explicit black border while editing, kept until RequiredFieldsFilled clears it or
        /// FirstNameValidate paints it red.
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

        /// <summary>
        /// Only the item text "Other service provider" enables the free-text description; any other
        /// choice disables and empties it. The null check covers calls made before the description
        /// box exists. A selection that is not a ComboBoxItem makes the as-cast yield null, reading
        /// Content then throws, and the error is only logged.
        /// </summary>
        private void RelationshipToTheIndividualComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                var item = sender as ComboBox;
                string selectedValue = (item.SelectedItem as ComboBoxItem).Content as string;
                if (selectedValue == "Other service provider")
                {
                    RelationshipToTheIndividualDescriptionTextBox.IsEnabled = true;
                }
                else if(RelationshipToTheIndividualDescriptionTextBox != null)
                {
                    RelationshipToTheIndividualDescriptionTextBox.IsEnabled = false;
                    RelationshipToTheIndividualDescriptionTextBox.Text = "";
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogException(ex.Message + "-selecting relationship");
            }
        }
        #endregion Rater Fields

        #region Item Response Fields
        /// <summary>
        /// PreviewTextInput runs before typed text reaches the box, and setting Handled rejects the
        /// keystroke, so disallowed characters never appear. The check sees only the new
        /// characters, not the resulting text. This box has no range check, and CreateModelFromView
        /// simply skips an unparsable value.
        /// </summary>
        private void NumberOfYearsAsTeacherTextBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            try
            {
                if (!DataValidationHelper.IsTextAllowed(e.Text))
                {
                    MessageBox.Show("Years you have been a teacher or daycare provider must be numeric",
                        "Invalid Years", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    e.Handled = true;
                    return;
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogException(ex.Message + "-inputting text");
            }
        }


        // Domain #1 - Communication

        private void CommunicationRawScoreTextBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            try
            {
                // The same keystroke filter as the years box, applied to the Communication raw
                // score. The limit on the resulting number is applied afterwards by the
                // TextChanged handler for the same box.
                if (!DataValidationHelper.IsTextAllowed(e.Text))
                {
                    MessageBox.Show("Raw Score must be numeric",
                        "Invalid Raw Score", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    e.Handled = true;
                    return;
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogException(ex.Message + "-inputting text");
            }
        }

        /// <summary>
        /// Runs after every change to the whole text. Empty or non-numeric text is ignored. A
        /// number is sent to IsRangeValid with bounds 0 and COMM_MAX (78), and if the helper
        /// rejects it, its message is shown and the box emptied. Emptying raises TextChanged again
        /// with empty text, which fails TryParse, so the handler does not loop.
        /// </summary>
        private void CommunicationNumberOfSkippedItems_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                var selectedValue = sender as TextBox;
                string errorMessage;
                int result;
                bool isNumerical = Int32.TryParse(selectedValue.Text, out result);
                if (isNumerical && !DataValidationHelper.IsRangeValid(0, COMM_MAX, Convert.ToInt32(selectedValue.Text), out errorMessage))
                {
                    MessageBox.Show(errorMessage, "Skipped Items out of range",
                        MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    selectedValue.Text = string.Empty;
                    return;
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogException(ex.Message + "-inputting text");
            }
        }

        /// <summary>
        /// Guessed items use the same 0 to 78 bounds as skipped items and the raw score. No domain
        /// name is passed to IsRangeValid, so its message carries none.
        /// </summary>
        private void CommunicationNumberOfGuessedItems_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                var selectedValue = sender as TextBox;
                string errorMessage;
                int result;
                bool isNumerical = Int32.TryParse(selectedValue.Text, out result);
                if (isNumerical && !DataValidationHelper.IsRangeValid(0, COMM_MAX, Convert.ToInt32(selectedValue.Text), out errorMessage))
                {
                    MessageBox.Show(errorMessage, "Guessed Items out of range",
                        MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    selectedValue.Text = string.Empty;
                    return;
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogException(ex.Message + "-inputting text");
            }
        }

        /// <summary>
        /// Only this raw-score handler of the three Communication handlers passes a domain name,
        /// Communication, to IsRangeValid. Typing 8 then 5 gives the text 85, which parses and is
        /// sent with upper bound 78.
        /// </summary>
        private void CommunicationRawScoreTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                var selectedValue = sender as TextBox;
                string errorMessage;
                int result;
                bool isNumerical = Int32.TryParse(selectedValue.Text, out result);
                if (isNumerical && !DataValidationHelper.IsRangeValid(0, COMM_MAX, Convert.ToInt32(selectedValue.Text), out errorMessage, "Communication"))
                {
                    MessageBox.Show(errorMessage, "Raw Score out of range",
                        MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    selectedValue.Text = string.Empty;
                    return;
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogException(ex.Message + "-inputting text");
            }
        }


        // Domain #2 - Community Use

        private void CommunityUseRawScoreTextBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            try
            {
                // Keystroke filter for the Community Use raw score. The numeric limit is enforced
                // later by the TextChanged handler, not here.
                if (!DataValidationHelper.IsTextAllowed(e.Text))
                {
                    MessageBox.Show("Raw Score must be numeric",
                        "Invalid Raw Score", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    e.Handled = true;
                    return;
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogException(ex.Message + "-inputting text");
            }
        }

        /// <summary>
        /// Parses the whole text after each change and sends any number to IsRangeValid with bounds
        /// 0 and COMMUSE_MAX (72). A rejected value is reported and the box is emptied, which
        /// re-enters this handler with empty text and stops there.
        /// </summary>
        private void CommunityUseNumberOfSkippedItemsTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                var selectedValue = sender as TextBox;
                string errorMessage;
                int result;
                bool isNumerical = Int32.TryParse(selectedValue.Text, out result);
                if (isNumerical && !DataValidationHelper.IsRangeValid(0, COMMUSE_MAX, Convert.ToInt32(selectedValue.Text), out errorMessage))
                {
                    MessageBox.Show(errorMessage, "Skipped Items out of range",
                        MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    selectedValue.Text = string.Empty;
                    return;
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogException(ex.Message + "-inputting text");
            }
        }

        /// <summary>
        /// Same check as the skipped count, with the same 72 bound and no domain name. Typing 7, 3
        /// produces 73, which is sent with upper bound 72.
        /// </summary>
        private void CommunityUseNumberOfGuessedItemsTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                var selectedValue = sender as TextBox;
                string errorMessage;
                int result;
                bool isNumerical = Int32.TryParse(selectedValue.Text, out result);
                if (isNumerical && !DataValidationHelper.IsRangeValid(0, COMMUSE_MAX, Convert.ToInt32(selectedValue.Text), out errorMessage))
                {
                    MessageBox.Show(errorMessage, "Guessed Items out of range",
                        MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    selectedValue.Text = string.Empty;
                    return;
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogException(ex.Message + "-inputting text");
            }
        }

        /// <summary>
        /// Passes the domain name Community Use along with the 72 bound. A cleared box leaves
        /// CommunityUseRawScore unset when the model is built.
        /// </summary>
        private void CommunityUseRawScoreTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                var selectedValue = sender as TextBox;
                string errorMessage;
                int result;
                bool isNumerical = Int32.TryParse(selectedValue.Text, out result);
                if (isNumerical && !DataValidationHelper.IsRangeValid(0, COMMUSE_MAX, Convert.ToInt32(selectedValue.Text), out errorMessage, "Community Use"))
                {
                    MessageBox.Show(errorMessage, "Raw Score out of range",
                        MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    selectedValue.Text = string.Empty;
                    return;
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogException(ex.Message + "-inputting text");
            }
        }


        // Domain #3 - Functional Academics

        private void FunctionalAcademicsRawScoreTextBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            try
            {
                // Keystroke filter for the Functional Academics raw score; rejected characters
                // never reach the text.
                if (!DataValidationHelper.IsTextAllowed(e.Text))
                {
                    MessageBox.Show("Raw Score must be numeric",
                        "Invalid Raw Score", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    e.Handled = true;
                    return;
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogException(ex.Message + "-inputting text");
            }
        }

        /// <summary>
        /// Bounds are 0 and FA_MAX (75). The whole text is reparsed on every change, so a value
        /// that was valid can become invalid when another digit is added: 7 passes the parse, and
        /// 76 is sent with bound 75.
        /// </summary>
        private void FunctionalAcademicsNumberOfSkippedItemsTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                var selectedValue = sender as TextBox;
                string errorMessage;
                int result;
                bool isNumerical = Int32.TryParse(selectedValue.Text, out result);
                if (isNumerical && !DataValidationHelper.IsRangeValid(0, FA_MAX, Convert.ToInt32(selectedValue.Text), out errorMessage))
                {
                    MessageBox.Show(errorMessage, "Skipped Items out of range",
                        MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    selectedValue.Text = string.Empty;
                    return;
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogException(ex.Message + "-inputting text");
            }
        }

        /// <summary>
        /// Guessed items share FA_MAX with the skipped count and raw score, and no domain name is
        /// passed.
        /// </summary>
        private void FunctionalAcademicsNumberOfGuessedItemsTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                var selectedValue = sender as TextBox;
                string errorMessage;
                int result;
                bool isNumerical = Int32.TryParse(selectedValue.Text, out result);
                if (isNumerical && !DataValidationHelper.IsRangeValid(0, FA_MAX, Convert.ToInt32(selectedValue.Text), out errorMessage))
                {
                    MessageBox.Show(errorMessage, "Guessed Items out of range",
                        MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    selectedValue.Text = string.Empty;
                    return;
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogException(ex.Message + "-inputting text");
            }
        }

        /// <summary>
        /// The domain name comes from ACADEMICS_LBL rather than a literal, together with the 75
        /// bound.
        /// </summary>
        private void FunctionalAcademicsRawScoreTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                var selectedValue = sender as TextBox;
                string errorMessage;
                int result;
                bool isNumerical = Int32.TryParse(selectedValue.Text, out result);
                if (isNumerical && !DataValidationHelper.IsRangeValid(0, FA_MAX, Convert.ToInt32(selectedValue.Text),out errorMessage, ACADEMICS_LBL))
                {
                    MessageBox.Show(errorMessage, "Raw Score out of range",
                        MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    selectedValue.Text = string.Empty;
                    return;
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogException(ex.Message + "-inputting text");
            }
        }


        // Domain #4 - Home Living

        private void HomeLivingRawScoreTextBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            try
            {
                // Keystroke filter for the Home Living raw score.
                if (!DataValidationHelper.IsTextAllowed(e.Text))
                {
                    MessageBox.Show("Raw Score must be numeric",
                        "Invalid Raw Score", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    e.Handled = true;
                    return;
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogException(ex.Message + "-inputting text");
            }
        }

        /// <summary>
        /// Home Living counts are bounded by HLSL_MAX (72). A rejected value empties the box, and
        /// the resulting empty-text change ends at the failed parse.
        /// </summary>
        private void HomeLivingNumberOfSkippedItemsTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                var selectedValue = sender as TextBox;
                string errorMessage;
                int result;
                bool isNumerical = Int32.TryParse(selectedValue.Text, out result);
                if (isNumerical && !DataValidationHelper.IsRangeValid(0, HLSL_MAX, Convert.ToInt32(selectedValue.Text), out errorMessage))
                {
                    MessageBox.Show(errorMessage, "Skipped Items out of range",
                        MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    selectedValue.Text = string.Empty;
                    return;
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogException(ex.Message + "-inputting text");
            }
        }

        /// <summary>
        /// The same 0 to 72 check for guessed items, with no domain name.
        /// </summary>
        private void HomeLivingNumberOfGuessedItemsTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                var selectedValue = sender as TextBox;
                string errorMessage;
                int result;
                bool isNumerical = Int32.TryParse(selectedValue.Text, out result);
                if (isNumerical && !DataValidationHelper.IsRangeValid(0, HLSL_MAX, Convert.ToInt32(selectedValue.Text), out errorMessage))
                {
                    MessageBox.Show(errorMessage, "Guessed Items out of range",
                        MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    selectedValue.Text = string.Empty;
                    return;
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogException(ex.Message + "-inputting text");
            }
        }

        /// <summary>
        /// The domain name for the message comes from HLSL_LBL, which differs from the Home Living
        /// wording in this handler's name.
        /// </summary>
        private void HomeLivingRawScoreTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                var selectedValue = sender as TextBox;
                string errorMessage;
                int result;
                bool isNumerical = Int32.TryParse(selectedValue.Text, out result);
                if (isNumerical && !DataValidationHelper.IsRangeValid(0, HLSL_MAX, Convert.ToInt32(selectedValue.Text), out errorMessage, HLSL_LBL))
                {
                    MessageBox.Show(errorMessage, "Raw Score out of range",
                        MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    selectedValue.Text = string.Empty;
                    return;
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogException(ex.Message + "-inputting text");
            }
        }


        // Domain #5 - Health & Safety

        private void HealthAndSafetyRawScoreTextBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            try
            {
                // Keystroke filter for the Health and Safety raw score.
                if (!DataValidationHelper.IsTextAllowed(e.Text))
                {
                    MessageBox.Show("Raw Score must be numeric",
                        "Invalid Raw Score", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    e.Handled = true;
                    return;
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogException(ex.Message + "-inputting text");
            }
        }

        /// <summary>
        /// HEALTH_MAX is 60, the smallest bound on the page, so for example text 61 is sent to
        /// IsRangeValid with upper bound 60.
        /// </summary>
        private void HealthAndSafetyNumberOfSkippedItemsTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                var selectedValue = sender as TextBox;
                string errorMessage;
                int result;
                bool isNumerical = Int32.TryParse(selectedValue.Text, out result);
                if (isNumerical && !DataValidationHelper.IsRangeValid(0, HEALTH_MAX, Convert.ToInt32(selectedValue.Text), out errorMessage))
                {
                    MessageBox.Show(errorMessage, "Skipped Items out of range",
                        MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    selectedValue.Text = string.Empty;
                    return;
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogException(ex.Message + "-inputting text");
            }
        }

        /// <summary>
        /// Guessed items share the 60 bound; the handler name keeps its lowercase spelling, which
        /// must match the XAML wiring.
        /// </summary>
        private void HealthAndSafetyNumberOfGuesseditemsTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                var selectedValue = sender as TextBox;
                string errorMessage;
                int result;
                bool isNumerical = Int32.TryParse(selectedValue.Text, out result);
                if (isNumerical && !DataValidationHelper.IsRangeValid(0, HEALTH_MAX, Convert.ToInt32(selectedValue.Text), out errorMessage))
                {
                    MessageBox.Show(errorMessage, "Guessed Items out of range",
                        MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    selectedValue.Text = string.Empty;
                    return;
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogException(ex.Message + "-inputting text");
            }
        }

        /// <summary>
        /// Raw score with the domain name Health and Safety and the 60 bound; a rejected score is
        /// emptied and later left unset in the model.
        /// </summary>
        private void HealthAndSafetyRawScoreTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                var selectedValue = sender as TextBox;
                string errorMessage;
                int result;
                bool isNumerical = Int32.TryParse(selectedValue.Text, out result);
                if (isNumerical && !DataValidationHelper.IsRangeValid(0, HEALTH_MAX, Convert.ToInt32(selectedValue.Text), out errorMessage, "Health and Safety"))
                {
                    MessageBox.Show(errorMessage, "Raw Score out of range",
                        MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    selectedValue.Text = string.Empty;
                    return;
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogException(ex.Message + "-inputting text");
            }
        }

        // Domain #6 - Leisure

        private void LeisureRawScoreTextBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            try
            {
                // Keystroke filter for the Leisure raw score.
                if (!DataValidationHelper.IsTextAllowed(e.Text))
                {
                    MessageBox.Show("Raw Score must be numeric",
                        "Invalid Raw Score", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    e.Handled = true;
                    return;
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogException(ex.Message + "-inputting text");
            }
        }

        /// <summary>
        /// Leisure counts use LEISURE_MAX (69). Typing 6 then 9 gives 69, the bound itself, and
        /// typing 7 then 0 gives 70, one above it.
        /// </summary>
        private void LeisureNumberOfSkippedItemsTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                var selectedValue = sender as TextBox;
                string errorMessage;
                int result;
                bool isNumerical = Int32.TryParse(selectedValue.Text, out result);
                if (isNumerical && !DataValidationHelper.IsRangeValid(0, LEISURE_MAX, Convert.ToInt32(selectedValue.Text), out errorMessage))
                {
                    MessageBox.Show(errorMessage, "Skipped Items out of range",
                        MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    selectedValue.Text = string.Empty;
                    return;
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogException(ex.Message + "-inputting text");
            }
        }

        /// <summary>
        /// The same 0 to 69 check for guessed items.
        /// </summary>
        private void LeisureNumberOfGuessedItemsTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                var selectedValue = sender as TextBox;
                string errorMessage;
                int result;
                bool isNumerical = Int32.TryParse(selectedValue.Text, out result);
                if (isNumerical && !DataValidationHelper.IsRangeValid(0, LEISURE_MAX, Convert.ToInt32(selectedValue.Text), out errorMessage))
                {
                    MessageBox.Show(errorMessage, "Guessed Items out of range",
                        MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    selectedValue.Text = string.Empty;
                    return;
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogException(ex.Message + "-inputting text");
            }
        }

        /// <summary>
        /// Raw score with the domain name Leisure and the 69 bound.
        /// </summary>
        private void LeisureRawScoreTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                var selectedValue = sender as TextBox;
                string errorMessage;
                int result;
                bool isNumerical = Int32.TryParse(selectedValue.Text, out result);
                if (isNumerical && !DataValidationHelper.IsRangeValid(0, LEISURE_MAX, Convert.ToInt32(selectedValue.Text), out errorMessage, "Leisure"))
                {
                    MessageBox.Show(errorMessage, "Raw Score out of range",
                        MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    selectedValue.Text = string.Empty;
                    return;
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogException(ex.Message + "-inputting text");
            }
        }

        // Domain #7 - Self-Care

        private void SelfCareRawScoreTextBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            try
            {
                // Keystroke filter for the Self-Care raw score.
                if (!DataValidationHelper.IsTextAllowed(e.Text))
                {
                    MessageBox.Show("Raw Score must be numeric",
                        "Invalid Raw Score", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    e.Handled = true;
                    return;
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogException(ex.Message + "-inputting text");
            }
        }

        /// <summary>
        /// Self-Care counts are bounded by SELFCARE_MAX (75). Non-numeric text, including an empty
        /// box, is never range-checked.
        /// </summary>
        private void SelfCareNumberOfSkippedItemsTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                var selectedValue = sender as TextBox;
                string errorMessage;
                int result;
                bool isNumerical = Int32.TryParse(selectedValue.Text, out result);
                if (isNumerical && !DataValidationHelper.IsRangeValid(0, SELFCARE_MAX, Convert.ToInt32(selectedValue.Text), out errorMessage))
                {
                    MessageBox.Show(errorMessage, "Skipped Items out of range",
                        MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    selectedValue.Text = string.Empty;
                    return;
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogException(ex.Message + "-inputting text");
            }

        }

        /// <summary>
        /// The same 0 to 75 check for guessed items, with no domain name.
        /// </summary>
        private void SelfCareNumberOfGuessedItemsTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                var selectedValue = sender as TextBox;
                string errorMessage;
                int result;
                bool isNumerical = Int32.TryParse(selectedValue.Text, out result);
                if (isNumerical && !DataValidationHelper.IsRangeValid(0, SELFCARE_MAX, Convert.ToInt32(selectedValue.Text), out errorMessage))
                {
                    MessageBox.Show(errorMessage, "Guessed Items out of range",
                        MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    selectedValue.Text = string.Empty;
                    return;
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogException(ex.Message + "-inputting text");
            }
        }

        /// <summary>
        /// Raw score with the domain name Self-Care and the 75 bound.
        /// </summary>
        private void SelfCareRawScoreTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                var selectedValue = sender as TextBox;
                string errorMessage;
                int result;
                bool isNumerical = Int32.TryParse(selectedValue.Text, out result);
                if (isNumerical && !DataValidationHelper.IsRangeValid(0, SELFCARE_MAX, Convert.ToInt32(selectedValue.Text), out errorMessage, "Self-Care"))
                {
                    MessageBox.Show(errorMessage, "Raw Score out of range",
                        MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    selectedValue.Text = string.Empty;
                    return;
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogException(ex.Message + "-inputting text");
            }
        }

        // Domain #8 - Self-Direction

        private void SelfDirectionRawScoreTextBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            try
            {
                // Keystroke filter for the Self-Direction raw score.
                if (!DataValidationHelper.IsTextAllowed(e.Text))
                {
                    MessageBox.Show("Raw Score must be numeric",
                        "Invalid Raw Score", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    e.Handled = true;
                    return;
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogException(ex.Message + "-inputting text");
            }
        }

        /// <summary>
        /// Self-Direction counts use SELFDIR_MAX (69), the same value as Leisure.
        /// </summary>
        private void SelfDirectionNumberOfSkippedItemsTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                var selectedValue = sender as TextBox;
                string errorMessage;
                int result;
                bool isNumerical = Int32.TryParse(selectedValue.Text, out result);
                if (isNumerical && !DataValidationHelper.IsRangeValid(0, SELFDIR_MAX, Convert.ToInt32(selectedValue.Text), out errorMessage))
                {
                    MessageBox.Show(errorMessage, "Skipped Items out of range",
                        MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    selectedValue.Text = string.Empty;
                    return;
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogException(ex.Message + "-inputting text");
            }
        }

        /// <summary>
        /// The same 0 to 69 check for guessed items.
        /// </summary>
        private void SelfDirectionNumberOfGuessedItemsTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                var selectedValue = sender as TextBox;
                string errorMessage;
                int result;
                bool isNumerical = Int32.TryParse(selectedValue.Text, out result);
                if (isNumerical && !DataValidationHelper.IsRangeValid(0, SELFDIR_MAX, Convert.ToInt32(selectedValue.Text), out errorMessage))
                {
                    MessageBox.Show(errorMessage, "Guessed Items out of range",
                        MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    selectedValue.Text = string.Empty;
                    return;
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogException(ex.Message + "-inputting text");
            }
        }

        /// <summary>
        /// Raw score with the domain name Self-Direction and the 69 bound.
        /// </summary>
        private void SelfDirectionRawScoreTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                var selectedValue = sender as TextBox;
                string errorMessage;
                int result;
                bool isNumerical = Int32.TryParse(selectedValue.Text, out result);
                if (isNumerical && !DataValidationHelper.IsRangeValid(0, SELFDIR_MAX, Convert.ToInt32(selectedValue.Text), out errorMessage, "Self-Direction"))
                {
                    MessageBox.Show(errorMessage, "Raw Score out of range",
                        MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    selectedValue.Text = string.Empty;
                    return;
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogException(ex.Message + "-inputting text");
            }
        }

        // Domain #9 - Social

        private void SocialRawScoreTextBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            try
            {
                // Keystroke filter for the Social raw score.
                if (!DataValidationHelper.IsTextAllowed(e.Text))
                {
                    MessageBox.Show("Raw Score must be numeric",
                        "Invalid Raw Score", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    e.Handled = true;
                    return;
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogException(ex.Message + "-inputting text");
            }
        }

        /// <summary>
        /// Social counts are bounded by SOCIAL_MAX (72). A rejected value shows the helper's
        /// message and empties the box.
        /// </summary>
        private void SocialNumberOfSkippedItemsTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                var selectedValue = sender as TextBox;
                string errorMessage;
                int result;
                bool isNumerical = Int32.TryParse(selectedValue.Text, out result);
                if (isNumerical && !DataValidationHelper.IsRangeValid(0, SOCIAL_MAX, Convert.ToInt32(selectedValue.Text), out errorMessage))
                {
                    MessageBox.Show(errorMessage, "Skipped Items out of range",
                        MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    selectedValue.Text = string.Empty;
                    return;
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogException(ex.Message + "-inputting text");
            }
        }

        /// <summary>
        /// The same 0 to 72 check for guessed items, with no domain name.
        /// </summary>
        private void SocialNumberOfGuessedItemsTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                var selectedValue = sender as TextBox;
                string errorMessage;
                int result;
                bool isNumerical = Int32.TryParse(selectedValue.Text, out result);
                if (isNumerical && !DataValidationHelper.IsRangeValid(0, SOCIAL_MAX, Convert.ToInt32(selectedValue.Text), out errorMessage))
                {
                    MessageBox.Show(errorMessage, "Guessed Items out of range",
                        MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    selectedValue.Text = string.Empty;
                    return;
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogException(ex.Message + "-inputting text");
            }

        }

        /// <summary>
        /// Raw score with the domain name Social and the 72 bound.
        /// </summary>
        private void SocialRawScoreTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                var selectedValue = sender as TextBox;
                string errorMessage;
                int result;
                bool isNumerical = Int32.TryParse(selectedValue.Text, out result);
                if (isNumerical && !DataValidationHelper.IsRangeValid(0, SOCIAL_MAX, Convert.ToInt32(selectedValue.Text), out errorMessage, "Social"))
                {
                    MessageBox.Show(errorMessage, "Raw Score out of range",
                        MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    selectedValue.Text = string.Empty;
                    return;
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogException(ex.Message + "-inputting text");
            }
        }

        // Domain #10 - Work Motor

        private void WorkMotorRawScoreTextBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            try
            {
                // Keystroke filter for the Work Motor raw score.
                if (!DataValidationHelper.IsTextAllowed(e.Text))
                {
                    MessageBox.Show("Raw Score must be numeric",
                        "Invalid Raw Score", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    e.Handled = true;
                    return;
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogException(ex.Message + "-inputting text");
            }
        }

        /// <summary>
        /// Work Motor counts use WKMO_MAX (78), the same bound as Communication.
        /// </summary>
        private void WorkMotorNumberOfSkippedItemsTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                var selectedValue = sender as TextBox;
                string errorMessage;
                int result;
                bool isNumerical = Int32.TryParse(selectedValue.Text, out result);
                if (isNumerical && !DataValidationHelper.IsRangeValid(0, WKMO_MAX, Convert.ToInt32(selectedValue.Text), out errorMessage))
                {
                    MessageBox.Show(errorMessage, "Skipped Items out of range",
                        MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    selectedValue.Text = string.Empty;
                    return;
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogException(ex.Message + "-inputting text");
            }
        }

        /// <summary>
        /// The same 0 to 78 check for guessed items; the value lands in MotorNumberOfGuessedItems
        /// when the model is built.
        /// </summary>
        private void WorkMotorNumberOfGuessedItemsTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                var selectedValue = sender as TextBox;
                string errorMessage;
                int result;
                bool isNumerical = Int32.TryParse(selectedValue.Text, out result);
                if (isNumerical && !DataValidationHelper.IsRangeValid(0, WKMO_MAX, Convert.ToInt32(selectedValue.Text), out errorMessage))
                {
                    MessageBox.Show(errorMessage, "Guessed Items out of range",
                        MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    selectedValue.Text = string.Empty;
                    return;
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogException(ex.Message + "-inputting text");
            }
        }

        /// <summary>
        /// The domain name comes from WKMO_LBL, and the value feeds MotorRawScore in
        /// CreateModelFromView.
        /// </summary>
        private void WorkMotorRawScoreTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                var selectedValue = sender as TextBox;
                string errorMessage;
                int result;
                bool isNumerical = Int32.TryParse(selectedValue.Text, out result);
                if (isNumerical && !DataValidationHelper.IsRangeValid(0, WKMO_MAX, Convert.ToInt32(selectedValue.Text), out errorMessage, WKMO_LBL))
                {
                    MessageBox.Show(errorMessage, "Raw Score out of range",
                        MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    selectedValue.Text = string.Empty;
                    return;
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogException(ex.Message + "-inputting text");
            }
        }
        #endregion Item Response Fields


        #region Summary Statement
        /// <summary>
        /// Disables the summary options and clears FSIQ. RefreshAge also runs it directly with null
        /// arguments when FormValidationHelper reports a summary selection. Save is re-evaluated
        /// before FSIQ is cleared. RequiredFieldsFilled skips the summary date and FSIQ unless one
        /// of the three tests is still checked.
        /// </summary>
        private void SummaryStmtNone_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Disabling the SummaryStatementOptions container disables every input it holds in
                // a single step.
                SummaryStatementOptions.IsEnabled = false;
                SummaryAssessmentDateValidationLabel.Visibility = Visibility.Hidden;
                FSIQValidationLabel.Visibility = Visibility.Hidden;
                SaveButton.IsEnabled = RequiredFieldsFilled();
                SaveButton.Foreground = SaveButton.IsEnabled ? Brushes.White : Brushes.Gray;
                // Clearing FSIQText can trigger its TextChanged validation, which may show the
                // FSIQ label again. Hiding the label once more afterwards leaves it hidden.
                FSIQText.Text = string.Empty;
                FSIQValidationLabel.Visibility = Visibility.Hidden;
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndShowException(ex, ExceptionHelper.ExceptionClass.Warn,
                    "Error Occurred", "Inputs invalid, please check and retry.", MessageBoxButton.OK);
            }
        }

        /// <summary>
        /// The three test handlers are identical: each unlocks the summary options and re-evaluates
        /// Save, which from then on also needs a valid summary date and a non-empty FSIQ. Which
        /// test is chosen matters only later, in FSIQValidate and CreateModelFromView.
        /// </summary>
        private void SummaryStmtWISC5_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                SummaryStatementOptions.IsEnabled = true;
                SaveButton.IsEnabled = RequiredFieldsFilled();
                SaveButton.Foreground = SaveButton.IsEnabled ? Brushes.White : Brushes.Gray;
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndShowException(ex, ExceptionHelper.ExceptionClass.Warn,
                    "Error Occurred", "Inputs invalid, please check and retry.", MessageBoxButton.OK);
            }
        }

        /// <summary>
        /// Same as the WISC-V handler. WPPSI-IV's checked state takes precedence when the model's
        /// AdditionalSummary is chosen.
        /// </summary>
        private void SummaryStmtWPPSI4_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                SummaryStatementOptions.IsEnabled = true;
                SaveButton.IsEnabled = RequiredFieldsFilled();
                SaveButton.Foreground = SaveButton.IsEnabled ? Brushes.White : Brushes.Gray;
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndShowException(ex, ExceptionHelper.ExceptionClass.Warn,
                    "Error Occurred", "Inputs invalid, please check and retry.", MessageBoxButton.OK);
            }
        }
        /// <summary>
        /// Same as the WISC-V handler; WAIS-IV is the last option tested when AdditionalSummary is
        /// chosen.
        /// </summary>
        private void SummaryStmtWAIS4_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                SummaryStatementOptions.IsEnabled = true;
                SaveButton.IsEnabled = RequiredFieldsFilled();
                SaveButton.Foreground = SaveButton.IsEnabled ? Brushes.White : Brushes.Gray;
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndShowException(ex, ExceptionHelper.ExceptionClass.Warn,
                    "Error Occurred", "Inputs invalid, please check and retry.", MessageBoxButton.OK);
            }
        }
        /// <summary>
        /// Re-applies the summary date cascade when the summary month combo gains focus.
        /// </summary>
        private void SummaryAssessmentDateMonth_GotFocus(object sender, RoutedEventArgs e)
        {
            try
            {
                EnableSummaryAssessmentDateFields();
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndShowException(ex, ExceptionHelper.ExceptionClass.Warn,
                    "Error Occurred", "Inputs invalid, please check and retry.", MessageBoxButton.OK);
            }
        }

        private void SummaryAssessmentDateMonth_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                // Acts only while a summary test is checked. It rebuilds the summary day list for
                // the new month, keeping the old day index if it still fits and otherwise falling
                // back to 0, as the assessment month handler does.
                if (SummaryStmtWAIS4.IsChecked.Value || SummaryStmtWISC5.IsChecked.Value || SummaryStmtWPPSI4.IsChecked.Value)
                {
                    if (SummaryAssessmentDateDays != null)
                    {
                        int daySelected = SummaryAssessmentDateDays.SelectedIndex;

                        SummaryAssessmentDateDays.Items.Clear();
                        DateControlHelper.SetupDayDateControlItems(ref SummaryAssessmentDateDays, SummaryAssessmentDateMonth.SelectedIndex);
                        SummaryAssessmentDateDays.SelectedIndex = (daySelected >= SummaryAssessmentDateDays.Items.Count) ? 0 : daySelected;

                        // The second clause covers the first, so the outcome depends only on a
                        // month being chosen. With a month index above 0, RequiredFieldsFilled
                        // decides Save and repaints the fields. With index 0, Save is disabled and
                        // the summary date is marked invalid.
                        if ((SummaryAssessmentDateYear.SelectedIndex > 0 && SummaryAssessmentDateMonth.SelectedIndex > 0 && SummaryAssessmentDateDays.SelectedIndex > 0)
                            || (SummaryAssessmentDateMonth.SelectedIndex > 0))
                        {
                            SaveButton.IsEnabled = RequiredFieldsFilled();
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
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndShowException(ex, ExceptionHelper.ExceptionClass.Invalid, null,
                 "Invalid Summary Assessment Date", MessageBoxButton.OK);
            }
        }
        private void SummaryAssessmentDateDays_GotFocus(object sender, RoutedEventArgs e)
        {
            try
            {
                // Re-applies the summary date cascade when the summary day combo gains focus.
                EnableSummaryAssessmentDateFields();
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndShowException(ex, ExceptionHelper.ExceptionClass.Warn,
                    "Error Occurred", "Inputs invalid, please check and retry.", MessageBoxButton.OK);
            }
        }

        private void SummaryAssessmentDateDays_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                // Acts only while a summary test is checked. Year is unlocked first and then set
                // again from the day index by EnableSummaryAssessmentDateFields.
                if (SummaryStmtWAIS4.IsChecked.Value || SummaryStmtWISC5.IsChecked.Value || SummaryStmtWPPSI4.IsChecked.Value)
                {
                    SummaryAssessmentDateYear.IsEnabled = true;
                    // The day index is tested twice and the year not at all, so this branch
                    // depends only on a day and a month being chosen. RequiredFieldsFilled still
                    // requires a year before Save is enabled.
                    if (SummaryAssessmentDateDays.SelectedIndex > 0 && SummaryAssessmentDateMonth.SelectedIndex > 0 && SummaryAssessmentDateDays.SelectedIndex > 0)
                    {
                        SaveButton.IsEnabled = RequiredFieldsFilled();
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
                ExceptionHelper.LogAndShowException(ex, ExceptionHelper.ExceptionClass.Invalid, null,
                 "Invalid Summary Assessment Date", MessageBoxButton.OK);
            }
        }

        private void SummaryAssessmentDateYear_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                if (SummaryStmtWAIS4.IsChecked.Value || SummaryStmtWISC5.IsChecked.Value || SummaryStmtWPPSI4.IsChecked.Value)
                {
                    // The condition reduces to a year being chosen. The date is first marked
                    // invalid, then RequiredFieldsFilled, which repaints the summary date while a
                    // test is checked, replaces that mark with its own verdict. Reversing the two
                    // calls would leave the date red even when it is valid.
                    if ((SummaryAssessmentDateYear.SelectedIndex > 0 && SummaryAssessmentDateMonth.SelectedIndex > 0 && SummaryAssessmentDateDays.SelectedIndex > 0)
                        || (SummaryAssessmentDateYear.SelectedIndex > 0))
                    {
                        SetSummaryAssessmentDateValidState();
                        SaveButton.IsEnabled = RequiredFieldsFilled();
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
                    // With no test checked, the summary date label is simply hidden.
                    SummaryAssessmentDateValidationLabel.Visibility = Visibility.Hidden;
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndShowException(ex, ExceptionHelper.ExceptionClass.Invalid, null,
                 "Invalid Summary Assessment Date", MessageBoxButton.OK);
            }
        }

        private void EnableSummaryAssessmentDateFields()
        {
            try
            {
                // The same cascade as the assessment date: days follow the month, and year follows
                // the day.
                SummaryAssessmentDateDays.IsEnabled = SummaryAssessmentDateMonth.SelectedIndex > 0;
                SummaryAssessmentDateYear.IsEnabled = SummaryAssessmentDateDays.SelectedIndex > 0;
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndShowException(ex, ExceptionHelper.ExceptionClass.Warn,
                    "Error Occurred", "Inputs invalid, please check and retry.", MessageBoxButton.OK);
            }
        }
    #endregion Summary Statement



        #region FSIQ
        private void FSIQText_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Passes true so that FSIQValidationHelper knows the call comes from an edit. The
            // LostFocus and PreviewLostKeyboardFocus handlers validate with the flag false.
            FSIQValidate(true);
        }

        private void FSIQText_LostFocus(object sender, RoutedEventArgs e)
        {
            FSIQValidate();
        }

        private void FSIQText_PreviewLostKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            // Runs just before keyboard focus leaves the box, so a rejected value is cleared
            // before focus moves. LostFocus then validates once more.
            FSIQValidate();
        }

        /// <summary>
        /// Asks FSIQValidationHelper to judge the text against whichever of the three tests is
        /// checked. On rejection the label is shown and the text emptied, which raises TextChanged
        /// and so re-enters this method with empty text. Save is re-evaluated on every call. The
        /// result is false on rejection and also when an exception is caught, shown and swallowed.
        /// </summary>
        private bool FSIQValidate(bool isTextChangedEvent = false)
        {
            bool isValidFSIQ = false;
            try
            {

                if (FSIQValidationHelper.ValidateFSIQ(FSIQText.Text, SummaryStmtWPPSI4.IsChecked, SummaryStmtWISC5.IsChecked, SummaryStmtWAIS4.IsChecked, isTextChangedEvent))
                {
                    FSIQValidationLabel.Visibility = Visibility.Hidden;
                    isValidFSIQ = true;
                }
                else
                {
                    FSIQValidationLabel.Visibility = Visibility.Visible;
                    FSIQText.Text = string.Empty;
                }
                SaveButton.IsEnabled = RequiredFieldsFilled();
                SaveButton.Foreground = SaveButton.IsEnabled ? Brushes.White : Brushes.Gray;
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndShowException(ex, ExceptionHelper.ExceptionClass.Warn,
                    "Error Occurred", "Inputs invalid, please check and retry.", MessageBoxButton.OK);
            }
            return isValidFSIQ;
        }
        #endregion FSIQ


        #region Number of SKipped and guessed Items + FSIQ fields
        /// <summary>
        /// Same keystroke filter as the raw-score boxes, applied to the Communication skipped
        /// count. Unlike the raw-score filters, which only log, a failure in this group shows a
        /// dialog.
        /// </summary>
        private void CommunicationNumberOfSkippedItems_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            try
            {
                if (!DataValidationHelper.IsTextAllowed(e.Text))
                {
                    MessageBox.Show("Number of Skipped Items must be numeric",
                        "Invalid Raw Score", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    e.Handled = true;
                    return;
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndShowException(ex, ExceptionHelper.ExceptionClass.Warn,
                    "Error Occurred", "Inputs invalid, please check and retry.", MessageBoxButton.OK);
            }
            }

        /// <summary>
        /// Keystroke filter for the Communication guessed count; the 0 to 78 range is enforced
        /// afterwards by its TextChanged handler.
        /// </summary>
        private void CommunicationNumberOfGuessedItems_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            try
            {
                if (!DataValidationHelper.IsTextAllowed(e.Text))
                {
                    MessageBox.Show("Number of Guessed Items must be numeric",
                        "Invalid Raw Score", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    e.Handled = true;
                    return;
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndShowException(ex, ExceptionHelper.ExceptionClass.Warn,
                    "Error Occurred", "Inputs invalid, please check and retry.", MessageBoxButton.OK);
            }
        }


        /// <summary>
        /// Keystroke filter for the Community Use skipped count, with the 72 bound applied later on
        /// change.
        /// </summary>
        private void CommunityUseNumberOfSkippedItemsTextBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            try
            {
                if (!DataValidationHelper.IsTextAllowed(e.Text))
                {
                    MessageBox.Show("Number of Skipped Items must be numeric",
                        "Invalid Raw Score", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    e.Handled = true;
                    return;
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndShowException(ex, ExceptionHelper.ExceptionClass.Warn,
                    "Error Occurred", "Inputs invalid, please check and retry.", MessageBoxButton.OK);
            }
        }

        /// <summary>
        /// Keystroke filter for the Community Use guessed count.
        /// </summary>
        private void CommunityUseNumberOfGuessedItemsTextBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            try
            {
                if (!DataValidationHelper.IsTextAllowed(e.Text))
                {
                    MessageBox.Show("Number of Guessed Items must be numeric",
                        "Invalid Raw Score", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    e.Handled = true;
                    return;
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndShowException(ex, ExceptionHelper.ExceptionClass.Warn,
                    "Error Occurred", "Inputs invalid, please check and retry.", MessageBoxButton.OK);
            }
        }


        /// <summary>
        /// Keystroke filter for the Functional Academics skipped count, with the 75 bound applied
        /// later on change.
        /// </summary>
        private void FunctionalAcademicsNumberOfSkippedItemsTextBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            try
            {
                if (!DataValidationHelper.IsTextAllowed(e.Text))
                {
                    MessageBox.Show("Number of Skipped Items must be numeric",
                        "Invalid Raw Score", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    e.Handled = true;
                    return;
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndShowException(ex, ExceptionHelper.ExceptionClass.Warn,
                    "Error Occurred", "Inputs invalid, please check and retry.", MessageBoxButton.OK);
            }
        }

        /// <summary>
        /// Keystroke filter for the Functional Academics guessed count.
        /// </summary>
        private void FunctionalAcademicsNumberOfGuessedItemsTextBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            try
            {
                if (!DataValidationHelper.IsTextAllowed(e.Text))
                {
                    MessageBox.Show("Number of Guessed Items must be numeric",
                        "Invalid Raw Score", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    e.Handled = true;
                    return;
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndShowException(ex, ExceptionHelper.ExceptionClass.Warn,
                    "Error Occurred", "Inputs invalid, please check and retry.", MessageBoxButton.OK);
            }
        }


        /// <summary>
        /// Keystroke filter for the Home Living skipped count, with the 72 bound applied later on
        /// change.
        /// </summary>
        private void HomeLivingNumberOfSkippedItemsTextBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            try
            {
                if (!DataValidationHelper.IsTextAllowed(e.Text))
                {
                    MessageBox.Show("Number of Skipped Items must be numeric",
                        "Invalid Raw Score", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    e.Handled = true;
                    return;
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndShowException(ex, ExceptionHelper.ExceptionClass.Warn,
                    "Error Occurred", "Inputs invalid, please check and retry.", MessageBoxButton.OK);
            }
        }

        /// <summary>
        /// Keystroke filter for the Home Living guessed count.
        /// </summary>
        private void HomeLivingNumberOfGuessedItemsTextBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            try
            {
                if (!DataValidationHelper.IsTextAllowed(e.Text))
                {
                    MessageBox.Show("Number of Guessed Items must be numeric",
                        "Invalid Raw Score", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    e.Handled = true;
                    return;
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndShowException(ex, ExceptionHelper.ExceptionClass.Warn,
                    "Error Occurred", "Inputs invalid, please check and retry.", MessageBoxButton.OK);
            }
        }


        /// <summary>
        /// Keystroke filter for the Health and Safety skipped count, with the 60 bound applied
        /// later on change.
        /// </summary>
        private void HealthAndSafetyNumberOfSkippedItemsTextBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            try
            {
                if (!DataValidationHelper.IsTextAllowed(e.Text))
                {
                    MessageBox.Show("Number of Skipped Items must be numeric",
                        "Invalid Raw Score", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    e.Handled = true;
                    return;
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndShowException(ex, ExceptionHelper.ExceptionClass.Warn,
                    "Error Occurred", "Inputs invalid, please check and retry.", MessageBoxButton.OK);
            }
        }

        /// <summary>
        /// Keystroke filter for the Health and Safety guessed count; its name keeps the lowercase
        /// spelling used by its TextChanged partner.
        /// </summary>
        private void HealthAndSafetyNumberOfGuesseditemsTextBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            try
            {
                if (!DataValidationHelper.IsTextAllowed(e.Text))
                {
                    MessageBox.Show("Number of Guessed Items must be numeric",
                        "Invalid Raw Score", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    e.Handled = true;
                    return;
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndShowException(ex, ExceptionHelper.ExceptionClass.Warn,
                    "Error Occurred", "Inputs invalid, please check and retry.", MessageBoxButton.OK);
            }
        }


        /// <summary>
        /// Keystroke filter for the Leisure skipped count, with the 69 bound applied later on
        /// change.
        /// </summary>
        private void LeisureNumberOfSkippedItemsTextBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            try
            {
                if (!DataValidationHelper.IsTextAllowed(e.Text))
                {
                    MessageBox.Show("Number of Skipped Items must be numeric",
                        "Invalid Raw Score", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    e.Handled = true;
                    return;
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndShowException(ex, ExceptionHelper.ExceptionClass.Warn,
                    "Error Occurred", "Inputs invalid, please check and retry.", MessageBoxButton.OK);
            }
        }

        /// <summary>
        /// Keystroke filter for the Leisure guessed count.
        /// </summary>
        private void LeisureNumberOfGuessedItemsTextBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            try
            {
                if (!DataValidationHelper.IsTextAllowed(e.Text))
                {
                    MessageBox.Show("Number of Guessed Items must be numeric",
                        "Invalid Raw Score", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    e.Handled = true;
                    return;
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndShowException(ex, ExceptionHelper.ExceptionClass.Warn,
                    "Error Occurred", "Inputs invalid, please check and retry.", MessageBoxButton.OK);
            }
        }


        /// <summary>
        /// Keystroke filter for the Self-Care skipped count, with the 75 bound applied later on
        /// change.
        /// </summary>
        private void SelfCareNumberOfSkippedItemsTextBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            try
            {
                if (!DataValidationHelper.IsTextAllowed(e.Text))
                {
                    MessageBox.Show("Number of Skipped Items must be numeric",
                        "Invalid Raw Score", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    e.Handled = true;
                    return;
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndShowException(ex, ExceptionHelper.ExceptionClass.Warn,
                    "Error Occurred", "Inputs invalid, please check and retry.", MessageBoxButton.OK);
            }
        }

        /// <summary>
        /// Keystroke filter for the Self-Care guessed count.
        /// </summary>
        private void SelfCareNumberOfGuessedItemsTextBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            try
            {
                if (!DataValidationHelper.IsTextAllowed(e.Text))
                {
                    MessageBox.Show("Number of Guessed Items must be numeric",
                        "Invalid Raw Score", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    e.Handled = true;
                    return;
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndShowException(ex, ExceptionHelper.ExceptionClass.Warn,
                    "Error Occurred", "Inputs invalid, please check and retry.", MessageBoxButton.OK);
            }
        }


        /// <summary>
        /// Keystroke filter for the Self-Direction skipped count, with the 69 bound applied later
        /// on change.
        /// </summary>
        private void SelfDirectionNumberOfSkippedItemsTextBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            try
            {
                if (!DataValidationHelper.IsTextAllowed(e.Text))
                {
                    MessageBox.Show("Number of Skipped Items must be numeric",
                        "Invalid Raw Score", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    e.Handled = true;
                    return;
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndShowException(ex, ExceptionHelper.ExceptionClass.Warn,
                    "Error Occurred", "Inputs invalid, please check and retry.", MessageBoxButton.OK);
            }
        }

        /// <summary>
        /// Keystroke filter for the Self-Direction guessed count.
        /// </summary>
        private void SelfDirectionNumberOfGuessedItemsTextBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            try
            {
                if (!DataValidationHelper.IsTextAllowed(e.Text))
                {
                    MessageBox.Show("Number of Guessed Items must be numeric",
                        "Invalid Raw Score", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    e.Handled = true;
                    return;
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndShowException(ex, ExceptionHelper.ExceptionClass.Warn,
                    "Error Occurred", "Inputs invalid, please check and retry.", MessageBoxButton.OK);
            }
        }


        /// <summary>
        /// Keystroke filter for the Social skipped count, with the 72 bound applied later on
        /// change.
        /// </summary>
        private void SocialNumberOfSkippedItemsTextBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            try
            {
                if (!DataValidationHelper.IsTextAllowed(e.Text))
                {
                    MessageBox.Show("Number of Skipped Items must be numeric",
                        "Invalid Raw Score", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    e.Handled = true;
                    return;
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndShowException(ex, ExceptionHelper.ExceptionClass.Warn,
                    "Error Occurred", "Inputs invalid, please check and retry.", MessageBoxButton.OK);
            }
        }

        /// <summary>
        /// Keystroke filter for the Social guessed count.
        /// </summary>
        private void SocialNumberOfGuessedItemsTextBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            try
            {
                if (!DataValidationHelper.IsTextAllowed(e.Text))
                {
                    MessageBox.Show("Number of Guessed Items must be numeric",
                        "Invalid Raw Score", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    e.Handled = true;
                    return;
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndShowException(ex, ExceptionHelper.ExceptionClass.Warn,
                    "Error Occurred", "Inputs invalid, please check and retry.", MessageBoxButton.OK);
            }
        }


        /// <summary>
        /// Keystroke filter for the Work Motor skipped count, with the 78 bound applied later on
        /// change.
        /// </summary>
        private void WorkMotorNumberOfSkippedItemsTextBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            try
            {
                if (!DataValidationHelper.IsTextAllowed(e.Text))
                {
                    MessageBox.Show("Number of Skipped Items must be numeric",
                        "Invalid Raw Score", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    e.Handled = true;
                    return;
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndShowException(ex, ExceptionHelper.ExceptionClass.Warn,
                    "Error Occurred", "Inputs invalid, please check and retry.", MessageBoxButton.OK);
            }
        }

        /// <summary>
        /// Keystroke filter for the Work Motor guessed count.
        /// </summary>
        private void WorkMotorNumberOfGuessedItemsTextBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            try
            {
                if (!DataValidationHelper.IsTextAllowed(e.Text))
                {
                    MessageBox.Show("Number of Guessed Items must be numeric",
                        "Invalid Raw Score", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    e.Handled = true;
                    return;
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndShowException(ex, ExceptionHelper.ExceptionClass.Warn,
                    "Error Occurred", "Inputs invalid, please check and retry.", MessageBoxButton.OK);
            }
        }

        /// <summary>
        /// Defaults to the invalid look, so a bare call marks the three assessment combos red and
        /// shows the date label. TextBox.BorderBrushProperty is the inherited
        /// Control.BorderBrushProperty, so ClearValue works on the combo boxes and restores their
        /// styled border.
        /// </summary>
        private void SetAssessmentDateValidState(bool isValid = false)
        {
            if (isValid)
            {
                AssessmentDateMonth.ClearValue(TextBox.BorderBrushProperty);
                AssessmentDateDays.ClearValue(TextBox.BorderBrushProperty);
                AssessmentDateYear.ClearValue(TextBox.BorderBrushProperty);
                AssessmentDateValidationLabel.Visibility = Visibility.Hidden;
            }
            else
            {
                AssessmentDateMonth.BorderBrush = Brushes.Red;
                AssessmentDateDays.BorderBrush = Brushes.Red;
                AssessmentDateYear.BorderBrush = Brushes.Red;
                AssessmentDateValidationLabel.Visibility = Visibility.Visible;
            }
        }

        /// <summary>
        /// Same as SetAssessmentDateValidState, applied to the three summary date combos and the
        /// summary date label; a bare call also means invalid.
        /// </summary>
        private void SetSummaryAssessmentDateValidState(bool isValid = false)
        {
            if (isValid)
            {
                SummaryAssessmentDateMonth.ClearValue(TextBox.BorderBrushProperty);
                SummaryAssessmentDateDays.ClearValue(TextBox.BorderBrushProperty);
                SummaryAssessmentDateYear.ClearValue(TextBox.BorderBrushProperty);
                SummaryAssessmentDateValidationLabel.Visibility = Visibility.Hidden;
            }
            else
            {
                SummaryAssessmentDateMonth.BorderBrush = Brushes.Red;
                SummaryAssessmentDateDays.BorderBrush = Brushes.Red;
                SummaryAssessmentDateYear.BorderBrush = Brushes.Red;
                SummaryAssessmentDateValidationLabel.Visibility = Visibility.Visible;
            }
        }
        #endregion Number of SKipped and guessed Items fields
    }
    #endregion Events
}
